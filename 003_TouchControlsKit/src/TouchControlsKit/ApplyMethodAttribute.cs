/*
 * Method marker attribute with no data, at most one per method and inherited by overrides.
 */
using UnityEngine;

namespace TouchControlsKit
{
    [System.AttributeUsage(System.AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public class ApplyMethodAttribute : System.Attribute
    {

        public ApplyMethodAttribute() { }
    }
}
