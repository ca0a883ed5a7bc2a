/*
 * Checks DefaultPermissionChecker against a fake view manager whose MessageBox property returns a
 * recording message box. Without a logged-in user, the checker throws on user access and on
 * permission queries. Permission confirmation goes through ShowCheckPermission, and the checker
 * returns whatever auth data the box returns.
 */
using System;
using Brarovo.CashServer.Services.Data;
using Brarovo.Data;
using Brarovo.Front.Common.Ui.MvcFramework;
using Brarovo.Front.Main.MVC;
using NUnit.Framework;

namespace Brarovo.Front.Main.Tests
{
    /// <summary>Permission checks of the current user, confirmed through the view manager's message box.</summary>
    [TestFixture]
    public class DefaultPermissionCheckerTests
    {
        private Fake<IMessageBox> messageBox;
        private DefaultPermissionChecker checker;

        [SetUp]
        public void SetUp()
        {
            messageBox = Fake<IMessageBox>.Create();
            var viewManager = Fake<IViewManagerBase>.Create().Answer("MessageBox", _ => messageBox.Object);
            checker = new DefaultPermissionChecker(viewManager.Object);
        }

        [Test]
        public void User_WithNobodyLoggedIn_Throws()
        {
            // The discard forces the User getter to run, so the throw comes from the property
            // itself.
            Assert.Throws<InvalidOperationException>(() => _ = checker.User);
            Assert.Throws<InvalidOperationException>(() => checker.UserAllowed(Permission.CAN_HAVE_ORDERS));
            Assert.That(checker.IsSilent, Is.False);
        }

        [TestCase(true)]
        [TestCase(false)]
        public void CheckPermission_AsksTheMessageBoxAndReturnsWhoConfirmed(bool force)
        {
            var confirmed = Fake<IAuthData>.Create().Object;
            messageBox.Answer("ShowCheckPermission", _ => confirmed);

            var result = checker.CheckPermission(Permission.CAN_AUTH_PAYMENT, force);

            Assert.That(result, Is.SameAs(confirmed));
            // The two-argument overload expands to four box arguments: the permission, force,
            // false and a null.
            Assert.That(messageBox.Single("ShowCheckPermission"), Is.EqualTo(new object[] { Permission.CAN_AUTH_PAYMENT, force, false, null }));

            checker.CheckPermission(Permission.CAN_EDIT_KITCHEN_SETTINGS, "Edit kitchen settings");
            // This second call also goes to ShowCheckPermission, so Single would fail; the last
            // recorded call is inspected instead.
            Assert.That(messageBox.Calls[messageBox.Calls.Count - 1].Args, Is.EqualTo(new object[] { Permission.CAN_EDIT_KITCHEN_SETTINGS, "Edit kitchen settings" }));
        }
    }
}
