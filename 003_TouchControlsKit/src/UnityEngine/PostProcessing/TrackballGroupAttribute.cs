/*
 * Empty property attribute type with no fields or constructor arguments.
 */
namespace UnityEngine.PostProcessing
{
    public sealed class TrackballGroupAttribute : PropertyAttribute { }
}
