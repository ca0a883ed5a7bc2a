// Stand-in for the Front plugin API: users and the credentials a plugin acts with.
using System;

namespace Brarovo.Front.Api.Data.Security
{
    public interface ICredentials
    {
    }

    public interface IUser
    {
    }

    [Serializable]
    public sealed class Credentials : Entity, ICredentials
    {
        public Guid UserId { get; set; }
    }

    [Serializable]
    public sealed class User : Entity, IUser
    {
        public string Name { get; set; }
    }
}
