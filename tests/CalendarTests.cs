using Redemption;
using Xunit;

namespace Rentarel.ZALDAZO.OutlookAddin.Tests
{
    [Collection("AddIn")]
    public class CalendarTests
    {
        private readonly AddInHost host;

        public CalendarTests(AddInHost host)
        {
            this.host = host;
        }

        [Fact]
        public void WeeklyPatternRoundTripsThroughRedemption()
        {
            host.Reset();
            RDOSession session = new RDOSession();
            session.MAPIOBJECT = host.AddIn.MAPIObject;
            RDOAppointmentItem appointment = (RDOAppointmentItem)session.GetDefaultFolder(rdoDefaultFolders.olFolderCalendar).Items.Add("IPM.Appointment");
            RDORecurrencePattern rdoPattern = appointment.GetRecurrencePattern();

            ZALDAZORecurrencePattern weekly = new ZALDAZORecurrencePattern();
            weekly.Recurrence = true;
            weekly.WeeklyRecurrence = true;
            weekly.IntervalWeeks = 2;
            weekly.OnMonday = true;
            weekly.OnThursday = true;
            weekly.NumberOfOccurrences = 6;
            OutlookController.ConvertToRDORecurrencePattern(weekly, ref rdoPattern);

            Assert.Equal(rdoRecurrenceType.olRecursWeekly, rdoPattern.RecurrenceType);
            Assert.Equal(2 + 16, rdoPattern.DayOfWeekMask);

            ZALDAZORecurrencePattern back = OutlookController.ConvertToZALDAZORecurrencePattern(appointment.GetRecurrencePattern());
            Assert.True(back.Recurrence && back.WeeklyRecurrence);
            Assert.Equal(2, back.IntervalWeeks);
            Assert.True(back.OnMonday && back.OnThursday && !back.OnTuesday);
            Assert.Equal(6, back.NumberOfOccurrences);
        }
    }
}
