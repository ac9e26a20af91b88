/*
 * Stores an axis value, rounded to three decimals when enabled and zero when disabled.
 */
using System;

namespace TouchControlsKit
{
	[Serializable]
	public sealed class Axis
	{
		public const int DIGITS = 2;

		public bool inverse;
		public bool enabled = true;

		public float value { get; private set; }

		public void SetValue( float value )
		{
			this.value = enabled ? (float)Math.Round( value,3 ) : 0.0f;
		}
	}
}
