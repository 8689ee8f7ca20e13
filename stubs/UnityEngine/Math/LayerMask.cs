// Stand-in for UnityEngine.LayerMask (Unity engine): a layer bit mask; layer numbers by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		private static readonly string[] s_BuiltIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
		private static readonly List<string> s_User = new List<string>();
		private int m_Mask;

		public static implicit operator int(LayerMask mask) => mask.m_Mask;
		public static implicit operator LayerMask(int value) => new LayerMask { m_Mask = value };

		// Built-in layers keep Unity's numbers; other names get 8, 9, ... in order of first use.
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
				return -1;
			int i = Array.IndexOf(s_BuiltIn, layerName);
			if (i >= 0)
				return i;
			if (!s_User.Contains(layerName))
				s_User.Add(layerName);
			return 8 + s_User.IndexOf(layerName);
		}
	}
}
