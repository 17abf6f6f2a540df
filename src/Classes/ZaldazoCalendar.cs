namespace Rentarel.ZALDAZO.OutlookAddin
{
    public static class ZaldazoCalendar
    {
        /// <summary>
        /// Debug switch of the calendar sync: 3 writes each schedule it processes to the debug output
        /// </summary>
        public static int Environment = 0;
    }
}
