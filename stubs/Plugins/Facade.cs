// Replacement for the Telvelix news SDK (TelvelixGrowTool.Facade): remembers whether the news panel shows
// and prints a line when that changes.
using UnityEngine;

namespace TelvelixGrowTool
{
	public static class Facade
	{
		public static bool Showing { get; private set; }

		public static void ShowGUI(bool animated) {
			Show(true);
		}

		public static void HideGUI(bool animated) {
			Show(false);
		}

		static void Show(bool showing) {
			if (Showing == showing) return;
			Showing = showing;
			EngineHost.Print(showing ? "news: shown" : "news: hidden");
		}
	}
}
