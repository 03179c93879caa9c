/*
 * Holds one callout shape option. For the "remix" type the shape string also serves as the file
 * name and the fileName argument is ignored; for other types fileName is used.
 */
namespace WPFPropertiesPanel.ViewModel
{
    public class CalloutShapeComboBoxItem
    {
        public CalloutShapeComboBoxItem(string fileName, string shape, string type)
        {
            if (type == "remix")
            {
                CalloutFileName = shape;
            }
            else
            {
                CalloutFileName = fileName;
            }

            CalloutShape = shape;
            Type = type;
        }

        public string CalloutShape { get; set; }
        public string CalloutFileName { get; set; }
        public string Type { get; set; }
    }
}
