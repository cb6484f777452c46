// A stand-in for the Rewired input plug-in: the attributes on the generated constants (RewiredConsts).
using System;

namespace Rewired.Dev {

    [AttributeUsage(AttributeTargets.Field)]
    public class ActionIdFieldInfoAttribute : Attribute {
        public string categoryName;
        public string friendlyName;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class PlayerIdFieldInfoAttribute : Attribute {
        public string friendlyName;
    }
}
