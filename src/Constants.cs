/*
 * Shared layout numbers and UI colors, with each color given as channel values from 0 to 255.
 */
namespace naichilab
{
	using UnityEngine;

	public static class Constants
	{
		public const int STAGEPANEL_BOTTOM_OFFSET_Y = 298;
		public const int STAGEPANEL_TOP_OFFSET_Y = 72;
		public const int TEXT_AREA_HEIGHT = 170;

		public const int RESOLUTION_X = 640;					// 画像のX解像度
		public const int RESOLUTION_Y = 1136;					// 画像のY解像度
		public const int BG_IMAGE_HEIGHT = 960;					// 背景画像の高さ
		
		private static float f(int n)
		{
			// Scales a channel from 0–255 to Unity's 0–1 range, e.g. 128 becomes about 0.502.
			return n / 255.0f;
		}
		/// <summary>
		/// The three-argument Color constructor leaves alpha at 1.
		/// </summary>
		public static readonly Color ColorPanelCyan = new Color(f(91), f(244), f(227));
		public static readonly Color ColorPanelYellow = new Color(f(244), f(242), f(91));
		public static readonly Color ColorWhite = new Color(f(255), f(255), f(255));
		public static readonly Color ButtonNormalColor				= new Color(f(244), f(242), f(90));
		public static readonly Color ButtonHighlightedColor			= new Color(f(244), f(242), f(90));
		public static readonly Color ButtonPressedColor				= new Color(f(244), f(242), f(90));
		/// <summary>
		/// An alpha of 128 makes this gray about half transparent, while ButtonDisabledColor2 is
		/// opaque.
		/// </summary>
		public static readonly Color ButtonDisabledColor			= new Color(f(200), f(200), f(200), f(128));
		public static readonly Color ButtonDisabledColor2			= new Color(f(162), f(157), f(159), f(255));
	}

}
