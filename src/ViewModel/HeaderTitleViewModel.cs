/*
 * Builds the properties panel header from the selection's title, media type and stream tag using
 * FilePathConverter. When that yields blank or whitespace text, it falls back to the callout's UI
 * name for callouts, or to the media type's name otherwise.
 */
using InteropDependencies.Media;
using InteropDependencies.PropertiesPanel;
using NeverTranslateNS;
using System;
using System.Windows.Data;
using WPFCommonFiles.Converters;
using WPFCommonFiles.Helpers;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.ViewModel
{
    public class HeaderTitleViewModel : ViewModelBase, IHeaderTitleViewModel
    {
        private string _headerTitle;
        public string HeaderTitle
        {
            get { return _headerTitle; }
            set { SetProperty(ref _headerTitle, value); }
        }

        public void UpdateHeaderTitle(BasicEventArgs args, bool multiSelect)
        {
            IMultiValueConverter converter = new FilePathConverter();
            string displayTitle = (string)converter.Convert(new object[] { args.HeaderTitle, args.HeaderMediaType, args.HeaderStreamTag }, null, null, null);

            if (String.IsNullOrWhiteSpace(displayTitle))
            {
                displayTitle = (MediaTypes.Callout == args.HeaderMediaType)
                               ? CalloutUINameProvider.GetCalloutUIName(args.CalloutType)
                               : args.HeaderMediaType.ToString();
            }

            // Assigned before the suffix is added, so a multi-selection sets HeaderTitle twice:
            // first the single name, then that name followed by a space and the "and others"
            // resource.
            HeaderTitle = displayTitle;

            if (multiSelect)
            {
                HeaderTitle += " ".NeverTranslate() + Resources.IDS_AndOthers;
            }
        }
    }
}
