/*
 * Field attribute that stores one label string, given to its constructor, at most once per field.
 */
using UnityEngine;

namespace TouchControlsKit
{
    [System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class LabelAttribute : System.Attribute
    {
        public readonly string label;

        public LabelAttribute(string label)
        {
            this.label = label;
        }
    }
}
