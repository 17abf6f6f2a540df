/*
 * A pair of strings, each kept in a private field and handed back unchanged by its property. The
 * setters accept any value, null included, with no check, default or notification.
 */
namespace Rentarel.ZALDAZO.OutlookAddin
{
    public class ListBoxData
    {
        private string _DisplayText;
        public string DisplayText
        {
            get
            {
                return _DisplayText;
            }
            set
            {
                _DisplayText = value;
            }
        }

        private string _Value;
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
            }
        }
    }
}
