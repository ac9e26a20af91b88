/*
 * Field attribute that stores a member name together with a label for true and a label for false,
 * at most once per field.
 */
using System;

namespace TouchControlsKit
{
    [System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class LogicLabelAttribute : System.Attribute
    {
        public readonly string memberName;
        public readonly string trueLabel;
        public readonly string falseLabel;

        public LogicLabelAttribute(string memberName, string trueLabel, string falseLabel)
        {
            this.memberName = memberName;
            this.trueLabel = trueLabel;
            this.falseLabel = falseLabel;
        }
    }

}
