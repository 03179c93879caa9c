/*
 * Pairs a RemixCalloutFillStyle value with its display string; both are plain settable
 * auto-properties.
 */
using WPFCommonFiles.DataTypes;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
    using System;

    public class RemixCalloutStyleComboBoxItem
    {
	    public RemixCalloutFillStyle Style
	    {
		    get; set;
	    }
		public String DisplayString
        {
            get; set;
        }
    }
}
