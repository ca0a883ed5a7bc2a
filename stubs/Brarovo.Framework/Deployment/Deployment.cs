// Stand-in for the product's deployment library (Brarovo.Deployment): namespace Brarovo.Deployment, only the members the front-end calls.
using System;

namespace Brarovo.Deployment
{
    public class DeploymentUpdateContext
    {
    }
}
