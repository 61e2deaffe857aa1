// Stand-in for Unity's UnityEngine.Serialization.FormerlySerializedAs: keeps the field's old name.
using System;

namespace UnityEngine.Serialization
{
    /// <summary>
    /// GUI.Window: func is never called in this stub; Unity calls it each GUI event to fill the
    /// window.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        internal readonly string oldName;

        public FormerlySerializedAsAttribute(string oldName)
        {
            this.oldName = oldName;
        }
    }
}
