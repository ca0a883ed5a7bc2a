// Stand-in for the product's controllers library (Brarovo.Front.Controllers): only the members the front-end calls.
using System;

namespace Brarovo.Front.Controllers
{
    public class ExtendedNumericInputController { }
    public class KeyboardInputController { }
}
