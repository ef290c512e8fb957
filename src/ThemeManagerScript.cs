/*
 * Keeps the current theme's colours in a dictionary keyed by name, reachable through a static
 * instance that only the first Awake sets.
 */
using System.Collections.Generic;

using UnityEngine;

public class ThemeManagerScript : MonoBehaviour
{
	public static ThemeManagerScript instance;

	// the colours of the current theme
	public Dictionary<string, Color> currentTheme = new Dictionary<string, Color>
	{
		{"ButtonNumber", new Color(0.16f, 0.63f, 0.88f)},
		{"ButtonOprator", new Color(0.96f, 0.42f, 0.35f)},
	};

	void Awake()
	{
		if(instance==null)
		{
			instance = this;
		}
	}
}
