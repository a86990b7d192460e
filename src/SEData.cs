using System;

namespace EventUtility
{
	/// <summary>
	/// A sound effect played PlayTime seconds after its event starts.
	/// </summary>
	[Serializable]
	public class SEData
	{
		public float		PlayTime;
		public SESetting	SE = new SESetting();
	}
}
