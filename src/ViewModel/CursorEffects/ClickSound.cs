/*
 * Wraps a ClickSoundType fixed at construction and maps it to a localized display name from the
 * resources and to a sound file name. Both mappings run again on every property read.
 */
namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
	public class ClickSound
	{
		private readonly ClickSoundType _clickSoundType;

		private const string MouseClickSoundFileName = "mouse_click_single.wav";
		private const string LaptopClickSoundFileName = "laptop_click_single.wav";

		public ClickSound(ClickSoundType clickSoundType)
		{
			_clickSoundType = clickSoundType;
		}

		public string DisplayName => ToDisplayName();
		public string FileName => ToFileName();

		private string ToDisplayName()
		{
			switch (_clickSoundType)
			{
				case ClickSoundType.MouseClick:
					return WPFElementsRes.Properties.Resources.IDS_Click_Mouse;

				case ClickSoundType.LaptopClick:
					return WPFElementsRes.Properties.Resources.IDS_Click_Laptop;

				// Any enum value other than MouseClick or LaptopClick gets an empty display name
				// here and an empty FileName.
				default:
					return string.Empty;
			}
		}

		private string ToFileName()
		{
			switch (_clickSoundType)
			{
				case ClickSoundType.MouseClick:
					return MouseClickSoundFileName;

				case ClickSoundType.LaptopClick:
					return LaptopClickSoundFileName;

				default:
					return string.Empty;
			}
		}
	}
}
