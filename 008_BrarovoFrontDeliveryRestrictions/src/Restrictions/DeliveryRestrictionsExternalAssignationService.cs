/*
 * Wraps the remote delivery external assignation service so that callers get a plain result
 * instead of an exception. Each method first asks the injected availability predicate and skips
 * the remote call when it returns false. A BrarovoServiceException from the call is turned into
 * the same result used for an unavailable server. Other exception types pass through to the
 * caller.
 */
using System;
using Brarovo.Framework.Attributes.JetBrains;
using log4net;
using Brarovo.Data;
using Brarovo.Data.V3;
using Brarovo.Framework.Common;
using Brarovo.Framework.Operations;
using Brarovo.Framework.Operations.Request;
using Brarovo.Front.Localization.Resources;

namespace Brarovo.Front.DeliveryRestrictions.Restrictions {
    public class DeliveryRestrictionsExternalAssignationService : IDeliveryExternalAssignationService {
        private readonly TimeSpan geocodingTimeout;

        /// <summary>
        /// Asked before every remote call; the constructor rejects null.
        /// </summary>
        [NotNull]
        private readonly Func<bool> isServerAvailable;

        private readonly ILog log = LogFactory.Instance.GetLogger(typeof(DeliveryRestrictionsExternalAssignationService));

        public DeliveryRestrictionsExternalAssignationService(TimeSpan geocodingTimeout, [NotNull] Func<bool> isServerAvailable) {
            this.geocodingTimeout = geocodingTimeout;
            this.isServerAvailable = isServerAvailable ?? throw new ArgumentNullException(nameof(isServerAvailable));
        }

        /// <summary>
        /// Метод проверяет, включено ли назначение заказов другой системой.
        /// В случае, если назначение заказов другой системой отключено или произошла ошибка, возвращается false.
        /// </summary>
        public bool IsEnabled() {
            if (!isServerAvailable()) {
                log.Debug("Skip checking whether delivery assignation service is enable: server is not available.");
                return false;
            }

            try {
                // The stored timeout bounds the synchronous wait for the remote answer.
                return ServiceClientFactory.DeliveryExternalAssignationService.IsEnabled().CallSync(geocodingTimeout);
            }
            catch (BrarovoServiceException e) {
                log.Error("Couldn't get whether delivery assignation service is available.", e);
                return false;
            }
        }

        /// <summary>
        /// Both the unavailable-server path and a caught BrarovoServiceException return a response
        /// marked unsuccessful. It carries the localized service-error message, with zero and null
        /// for the remaining fields.
        /// </summary>
        public AssignationResponse AssignDeliveryToTerminal(AssignationRequest request) {
            AssignationResponse CreateFallbackResponse() {
                return new AssignationResponse(
                    false,
                    DeliveryRestrictionsLocalResources.DeliveryExternalAssignationServiceError,
                    0L,
                    null,
                    null,
                    null,
                    null);
            }

            if (!isServerAvailable()) {
                return CreateFallbackResponse();
            }

            try {
                return ServiceClientFactory.DeliveryExternalAssignationService.AssignDeliveryToTerminal(request).CallSync();
            }
            catch (BrarovoServiceException) {
                return CreateFallbackResponse();
            }
        }
    }
}
