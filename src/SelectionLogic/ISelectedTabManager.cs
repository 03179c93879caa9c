using InteropDependencies.PropertiesPanel;
using System;
using WPFCommonFiles.DataTypes;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.SelectionLogic
{
	/// <summary>
	/// Chooses the active properties tab. Automatic choice is by precedence unless the user has
	/// picked a tab by hand.
	/// </summary>
	public interface ISelectedTabManager
	{
		MediaTabType GetCurrentTab();
		void SetSelectedTab();
		/// <summary>
		/// Feeds new selection data into the automatic tab choice.
		/// </summary>
		void UpdateSelectedTabs(BasicEventArgs args);

		/// <summary>
		/// The user selects something that the Properties Panel didn't know about at the
		/// time we updated with SetSelectedTab, due to crossing process boundaries.
		/// </summary>
		void SetManuallySelectedTab(MediaTabType mediaTabType);

		/// <summary>
		/// Specific sub-case of effects manual selection tracking.
		/// </summary>
		void SetManuallySelectedTabForEffect(string effectCategoryName, string effectModelName);

		/// <summary>
		/// The user chooses to add a new effect to the selection, thus again
		/// bringing back into play automatic tab selection, calculated by
		/// precedence evaluation.
		/// </summary>
		void ResetManuallySelectedTab();

		/// <summary>
		/// Index of the active tab; SelectedTabChanged reports changes.
		/// </summary>
		int SelectedTabIndex { get; }

		event EventHandler<SelectedTabChangedEventArgs> SelectedTabChanged;
	}
}
