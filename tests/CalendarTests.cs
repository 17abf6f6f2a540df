using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using OutlookStandIn;
using Redemption;
using Rentarel.ZALDAZO.MSOutlookServiceStub;
using Xunit;

namespace Rentarel.ZALDAZO.OutlookAddin.Tests
{
    [Collection("AddIn")]
    public class CalendarTests
    {
        /// <summary>
        /// This is the shared collection fixture, and each test resets it before use.
        /// </summary>
        private readonly AddInHost host;

        public CalendarTests(AddInHost host)
        {
            this.host = host;
        }

        [Fact]
        public void WeeklyPatternRoundTripsThroughRedemption()
        {
            // Only Reset: this test uses the Redemption calendar and the two conversions, not the
            // service.
            host.Reset();
            RDOSession session = new RDOSession();
            session.MAPIOBJECT = host.AddIn.MAPIObject;
            // The item is created with the appointment message class and cast to
            // RDOAppointmentItem to reach its recurrence pattern.
            RDOAppointmentItem appointment = (RDOAppointmentItem)session.GetDefaultFolder(rdoDefaultFolders.olFolderCalendar).Items.Add("IPM.Appointment");
            RDORecurrencePattern rdoPattern = appointment.GetRecurrencePattern();

            ZALDAZORecurrencePattern weekly = new ZALDAZORecurrencePattern();
            weekly.Recurrence = true;
            weekly.WeeklyRecurrence = true;
            weekly.IntervalWeeks = 2;
            weekly.OnMonday = true;
            weekly.OnThursday = true;
            weekly.NumberOfOccurrences = 6;
            // The pattern is passed by ref and filled in by the converter.
            OutlookController.ConvertToRDORecurrencePattern(weekly, ref rdoPattern);

            Assert.Equal(rdoRecurrenceType.olRecursWeekly, rdoPattern.RecurrenceType);
            // In the day-of-week mask, Sunday is 1, Monday 2, Tuesday 4, Wednesday 8 and Thursday
            // 16, so Monday plus Thursday gives 18.
            Assert.Equal(2 + 16, rdoPattern.DayOfWeekMask);

            // A new GetRecurrencePattern call reads the pattern back from the appointment, so this
            // checks what was kept on the item and not the object that was written to.
            ZALDAZORecurrencePattern back = OutlookController.ConvertToZALDAZORecurrencePattern(appointment.GetRecurrencePattern());
            Assert.True(back.Recurrence && back.WeeklyRecurrence);
            Assert.Equal(2, back.IntervalWeeks);
            Assert.True(back.OnMonday && back.OnThursday && !back.OnTuesday);
            Assert.Equal(6, back.NumberOfOccurrences);
        }

        // The ApointmentSync window's call for the selected appointment
        [Fact]
        public void SelectedRecurringAppointmentIsAddedTaggedAndUpdated()
        {
            Mailbox mailbox = host.ResetAndSetUp();
            MailItemData item = NewAppointment(mailbox, "Weekly check-in", "jane.candidate@example.com");
            RecurrenceData weekly = item.GetRecurrence();
            // 2|8 is Monday and Wednesday, the days asserted on the stored schedule below.
            weekly.DayOfWeekMask = 2 | 8;
            weekly.Occurrences = 4;
            // The pattern ends after a count, so Occurrences (4) has to reach the schedule as
            // NumberOfOccurrences.
            weekly.PatternEndKind = (int)rdoRecurrenceEndKind.rekEndAfterOccurrences;
            item.Save();

            // The first sync answers "1;" followed by the new schedule's MasterHashCodeString, and
            // the service appends the schedule at the end of its list.
            string[] added = OutlookController.RDOSyncAppointmentAsync(Rdo(item), true).Result.Split(';');
            Schedule stored = host.Service.Data.Schedules.Last();
            Assert.Equal("1", added[0]);
            Assert.Equal(stored.MasterHashCodeString, added[1]);
            // The appointment is tagged with the new ScheduleID.
            Assert.Equal(stored.ScheduleID.ToString(), item.GetUserProperty("ZALDAZOScheduleID"));
            Assert.Contains(stored.Recipients, r => r.EmailAddress == "jane.candidate@example.com");
            Assert.True(stored.RecurrencePattern.WeeklyRecurrence && stored.RecurrencePattern.OnMonday && stored.RecurrencePattern.OnWednesday);
            Assert.Equal(4, stored.RecurrencePattern.NumberOfOccurrences);

            // Syncing an unchanged, already tagged item answers "2" alone, with no hash.
            Assert.Equal("2", OutlookController.RDOSyncAppointmentAsync(Rdo(item), true).Result);

            item.Location = "Room 5";
            item.Save();
            // After a change the reply is "3;hash". stored is the object read before this update,
            // so the asserts expect the service to have changed that same schedule object.
            string[] updated = OutlookController.RDOSyncAppointmentAsync(Rdo(item), true).Result.Split(';');
            Assert.Equal("3", updated[0]);
            Assert.Equal("Room 5", stored.Location);
            Assert.Equal(stored.MasterHashCodeString, updated[1]);
        }

        [Fact]
        public void NewAppointmentsPushOnlyTheUntaggedOnes()
        {
            Mailbox mailbox = host.ResetAndSetUp();
            MailItemData lunch = NewAppointment(mailbox, "Lunch with Mark", "mark.miller@example.org");
            // This item has no recipients; its tag "1" marks it as already linked to schedule 1.
            MailItemData tagged = NewAppointment(mailbox, "Already in Rentarel");
            tagged.SetUserProperty("ZALDAZOScheduleID", "1");
            tagged.Save();

            OutlookController.RDOSyncNewAppointments();

            // The example data has schedules 1 and 2, so exactly one schedule with a higher ID
            // means that only the untagged appointment was pushed.
            Schedule added = host.Service.Data.Schedules.Single(s => s.ScheduleID > 2);
            Assert.Equal("Lunch with Mark", added.Subject);
            Assert.Equal(added.ScheduleID.ToString(), lunch.GetUserProperty("ZALDAZOScheduleID"));
            // The schedule keeps the appointment's last modification time as a string, which is
            // compared here in UTC.
            Assert.Equal(lunch.LastModificationTime.Value.ToUniversalTime(), DateTime.Parse(added.OutlookLastModificationDate).ToUniversalTime());
        }

        [Fact]
        public void UpdatedAppointmentsPushChangesAndDeleteThoseInDeletedItems()
        {
            Mailbox mailbox = host.ResetAndSetUp();
            MailItemData changed = NewAppointment(mailbox, "Screening call");
            MailItemData removed = NewAppointment(mailbox, "Lunch");
            // Both appointments are pushed and tagged first, so the pass below deals with updates
            // only.
            OutlookController.RDOSyncNewAppointments();
            DateTime since = DateTime.Now;
            // The wait puts the later saves at least a second after since.
            Thread.Sleep(1000);
            changed.Location = "Room 5";
            changed.Save();
            // The appointment moved to Deleted Items keeps its tag until the pass below runs.
            removed.MoveToDeletedItems();

            OutlookController.RDOSyncUpdatedAppointments(since);

            Assert.Equal("Room 5", ScheduleOf(changed).Location);
            // A schedule whose appointment is in Deleted Items is marked Deleted. The appointment
            // then gets "ZALDAZODeletedSchedule" = "1" and loses its ScheduleID tag.
            Assert.True(host.Service.Data.Schedules.Single(s => s.Subject == "Lunch").Deleted);
            Assert.Equal("1", removed.GetUserProperty("ZALDAZODeletedSchedule"));
            Assert.Null(removed.GetUserProperty("ZALDAZOScheduleID"));
        }

        [Fact]
        public void PullCreatesUpdatesAndDeletesRentarelSchedules()
        {
            Mailbox mailbox = host.ResetAndSetUp();
            // The first pull passes DateTime.MaxValue and later ones pass DateTime.Now; the first
            // one creates the appointment for schedule 1.
            OutlookController.RDOGetAppointmentsFromZALDAZO(DateTime.MaxValue);
            MailItemData created = Scheduled(mailbox, 1);
            Assert.Equal("Interview: Jane Candidate for Senior C# Developer", created.Subject);
            Assert.Equal(new DateTime(2031, 3, 10, 10, 0, 0), created.Start);
            Assert.Equal(new DateTime(2031, 3, 10, 11, 0, 0), created.End);
            Assert.Contains(created.Recipients, r => r.Address == "jane.candidate@example.com");
            // After the pull, schedule 1's Pending is cleared to an empty string.
            Assert.Equal("", host.Service.Data.Schedules[0].Pending);

            // ChangeScheduleInRentarel edits the schedule on the service side, as a change made in
            // Rentarel.
            host.Service.ChangeScheduleInRentarel(1, s => s.Location = "Acme Corporation, Room 7");
            OutlookController.RDOGetAppointmentsFromZALDAZO(DateTime.Now);
            Assert.Equal("Acme Corporation, Room 7", Scheduled(mailbox, 1).Location);

            // Pending "cancel" makes the next pull remove the appointment and mark the schedule
            // Deleted. The check goes by subject because the appointment itself is gone.
            host.Service.ChangeScheduleInRentarel(1, s => s.Pending = "cancel");
            OutlookController.RDOGetAppointmentsFromZALDAZO(DateTime.Now);
            Assert.DoesNotContain(mailbox.Calendar.GetItems(), i => i.Subject == created.Subject);
            Assert.True(host.Service.Data.Schedules[0].Deleted);
        }

        // Pulled, and as a meeting request to send, on a recurring schedule that ends by a date (a date without a time of day): added, then changed
        [Theory]
        [InlineData(1, false)]
        [InlineData(2, true)]
        public void OccurrencesOfAScheduleEndingByADateEndAtItsEndTime(int scheduleId, bool meetingRequest)
        {
            Mailbox mailbox = host.ResetAndSetUp();
            // The schedule becomes daily and ends by a date: EndDate is the start day plus 7 days
            // at midnight, with no time of day.
            Schedule schedule = host.Service.ChangeScheduleInRentarel(scheduleId, s =>
            {
                s.RecurrencePattern = Daily(true);
                s.EndDate = s.StartDate.Date.AddDays(7);
            });
            Pull(meetingRequest);
            // The occurrences end at the time of day of the schedule's EndTime, not at the
            // midnight taken from EndDate.
            Assert.Equal(schedule.EndTime.TimeOfDay, Scheduled(mailbox, scheduleId).Recurrence.EndTime.TimeOfDay);
            Thread.Sleep(1000);
            // SendViaOutlook is set to meetingRequest. The meeting request test below shows that
            // the send pass leaves the flag false, so in that case it has to be set again for the
            // second pass to take the change.
            host.Service.ChangeScheduleInRentarel(scheduleId, s => { s.Location = "Room 7"; s.SendViaOutlook = meetingRequest; });
            Pull(meetingRequest);
            Assert.Equal("Room 7", Scheduled(mailbox, scheduleId).Location);
            Assert.Equal(schedule.EndTime.TimeOfDay, Scheduled(mailbox, scheduleId).Recurrence.EndTime.TimeOfDay);
        }

        // Pulled, and as a meeting request to send, on a recurring schedule made single in Rentarel
        [Theory]
        [InlineData(1, false)]
        [InlineData(2, true)]
        public void ScheduleMadeSingleInRentarelStopsRecurring(int scheduleId, bool meetingRequest)
        {
            Mailbox mailbox = host.ResetAndSetUp();
            // The schedule becomes daily with no end date.
            host.Service.ChangeScheduleInRentarel(scheduleId, s => s.RecurrencePattern = Daily(false));
            Pull(meetingRequest);
            Assert.NotNull(Scheduled(mailbox, scheduleId).Recurrence);
            Thread.Sleep(1000);
            // A new RecurrencePattern with no field set makes the schedule single again.
            host.Service.ChangeScheduleInRentarel(scheduleId, s => { s.RecurrencePattern = new RecurrencePattern(); s.SendViaOutlook = meetingRequest; });
            Pull(meetingRequest);
            Assert.Null(Scheduled(mailbox, scheduleId).Recurrence);
        }

        // Pulled, on a change made on both sides
        [Theory]
        [InlineData(MSOServiceAccess.ConflictResolutionMode.DontSync, "Outlook room", "Rentarel room")]
        [InlineData(MSOServiceAccess.ConflictResolutionMode.PriortizeOutlook, "Outlook room", "Outlook room")]
        [InlineData(MSOServiceAccess.ConflictResolutionMode.PriortizeZALDAZO, "Rentarel room", "Rentarel room")]
        public void ConflictFollowsTheConflictResolutionSetting(MSOServiceAccess.ConflictResolutionMode mode, string inOutlook, string inRentarel)
        {
            Mailbox mailbox = host.ResetAndSetUp();
            // The conflict mode is saved before the first pull, so both pulls run with it.
            MSOServiceAccess sa = new MSOServiceAccess();
            sa.ConflictResolution = mode;
            sa.SaveChanges();
            sa.Close();
            OutlookController.RDOGetAppointmentsFromZALDAZO(DateTime.MaxValue);
            MailItemData item = Scheduled(mailbox, 1);
            // After the wait, both sides change the same field: the calendar item first, then the
            // schedule in Rentarel.
            Thread.Sleep(1000);
            item.Location = "Outlook room";
            item.Save();
            host.Service.ChangeScheduleInRentarel(1, s => s.Location = "Rentarel room");

            OutlookController.RDOGetAppointmentsFromZALDAZO(DateTime.Now);

            // With DontSync each side keeps its own value. PriortizeOutlook copies the Outlook
            // value into Rentarel, and PriortizeZALDAZO copies the Rentarel value into the item,
            // which is checked on the same MailItemData object.
            Assert.Equal(inOutlook, item.Location);
            Assert.Equal(inRentarel, host.Service.Data.Schedules[0].Location);
        }

        [Fact]
        public void MeetingRequestFromRentarelIsCreatedSentAndAcknowledged()
        {
            Mailbox mailbox = host.ResetAndSetUp();
            // The send pass creates the appointment for schedule 2 and sends its request.
            OutlookController.RDOGetAppointmentsFromZALDAZOToSendViaOutlook();

            MailItemData meeting = Scheduled(mailbox, 2);
            // Exactly one meeting request is in Sent Items.
            MailItemData request = mailbox.SentItems.GetItems().Single(m => m.MessageClass == "IPM.Schedule.Meeting.Request");
            Assert.Equal("Kick-off: Project Manager search", meeting.Subject);
            // MeetingStatus 1 marks the appointment as a meeting.
            Assert.Equal(1, meeting.MeetingStatus);
            Assert.Equal(meeting.Subject, request.Subject);
            // The request goes to the mailbox user first, then to the schedule's contact.
            Assert.Equal(new[] { "demo@rentarel.example", "dan@globex.example" }, request.Recipients.Select(r => r.Address));
            // Schedules[1] is schedule 2; clearing its SendViaOutlook flag acknowledges that the
            // request was sent.
            Assert.False(host.Service.Data.Schedules[1].SendViaOutlook);
        }

        // The background pass (ThisAddIn.AutoSync) twice; an appointment is changed while the first pass sends its
        // updates (after the pass has read the calendar, a second after the pass starts)
        [Fact]
        public void ASecondPassSendsWhatChangedDuringTheFirst()
        {
            Mailbox mailbox = host.ResetAndSetUp();
            MailItemData lunch = NewAppointment(mailbox, "Team lunch");
            OutlookController.RDOSyncNewAppointments();
            MSOServiceAccess sa = new MSOServiceAccess();
            sa.DisableCalendarAutosync = false;
            // Autosync is switched on and the last sync date is set to now, so the first pass
            // works from this point in time.
            sa.CalendarLastSyncDate = DateTime.Now;
            sa.SaveChanges();
            sa.Close();
            Thread.Sleep(1000);
            // Call is created after CalendarLastSyncDate, so the first pass has a change to send.
            NewAppointment(mailbox, "Call");
            // AutoSync is a non-public instance method without parameters, so it is reached by
            // reflection.
            MethodInfo pass = typeof(ThisAddIn).GetMethod("AutoSync", BindingFlags.Instance | BindingFlags.NonPublic);
            // The service log is replaced by ChangeAtFirstUpdate, which changes lunch while the
            // first pass is sending its updates.
            host.Service.Log = new ChangeAtFirstUpdate(lunch);
            pass.Invoke(host.AddIn, null);
            // The log is cleared before the second pass, so that pass runs with no change in
            // between.
            host.Service.Log = null;
            pass.Invoke(host.AddIn, null);

            // The location changed during the first pass has to reach the schedule by the end of
            // the second pass.
            Assert.Equal("Cafeteria", ScheduleOf(lunch).Location);
        }

        /// <summary>
        /// A StringWriter used as the service's log. Only its three-argument WriteLine is
        /// overridden, to hook the first "UpdateCalendarItem" entry.
        /// </summary>
        private sealed class ChangeAtFirstUpdate : StringWriter
        {
            private MailItemData item;

            public ChangeAtFirstUpdate(MailItemData item)
            {
                this.item = item;
            }

            public override void WriteLine(string format, object arg0, object arg1)
            {
                // item is non-null only until the first matching entry, so the change happens
                // exactly once.
                if (item != null && "UpdateCalendarItem".Equals(arg0))
                {
                    // The wait puts the item's new modification time at least a second after the
                    // pass started.
                    Thread.Sleep(1000);
                    item.Location = "Cafeteria";
                    item.Save();
                    item = null;
                }
                // The line is still written, so the log keeps its normal output.
                base.WriteLine(format, arg0, arg1);
            }
        }

        private static MailItemData NewAppointment(Mailbox mailbox, string subject, params string[] recipients)
        {
            MailItemData item = mailbox.Calendar.CreateItem("IPM.Appointment");
            item.Subject = subject;
            // Every appointment gets the same fixed slot: 7 April 2031, 9:00 to 10:00.
            item.Start = new DateTime(2031, 4, 7, 9, 0, 0);
            item.End = new DateTime(2031, 4, 7, 10, 0, 0);
            foreach (string recipient in recipients)
            {
                item.AddRecipient(recipient);
            }
            // Recipients are added before the single Save.
            item.Save();
            return item;
        }

        private static RecurrencePattern Daily(bool endByDate)
        {
            // Exactly one of EndByDate and NoEndDate is true, chosen by endByDate.
            return new RecurrencePattern { Recurrence = true, DailyRecurrence = true, IntervalDays = 1, EndByDate = endByDate, NoEndDate = !endByDate };
        }

        // Rentarel's schedules into the calendar: pulled or as meeting requests to send
        private static void Pull(bool meetingRequests)
        {
            if (meetingRequests)
            {
                OutlookController.RDOGetAppointmentsFromZALDAZOToSendViaOutlook();
            }
            else
            {
                OutlookController.RDOGetAppointmentsFromZALDAZO(DateTime.Now);
            }
        }

        private RDOAppointmentItem Rdo(MailItemData item)
        {
            // A new session is attached to the add-in's MAPIObject on each call, and the item is
            // reopened by its EntryID.
            RDOSession session = new RDOSession();
            session.MAPIOBJECT = host.AddIn.MAPIObject;
            return (RDOAppointmentItem)session.GetMessageFromID(item.EntryID);
        }

        private static MailItemData Scheduled(Mailbox mailbox, int scheduleId)
        {
            // Single fails the test when no calendar item, or more than one, carries the tag; a
            // pull that made a duplicate would therefore fail here.
            return mailbox.Calendar.GetItems().Single(i => scheduleId.ToString().Equals(i.GetUserProperty("ZALDAZOScheduleID")));
        }

        private Schedule ScheduleOf(MailItemData item)
        {
            // The tag string is compared with each ScheduleID as text, and exactly one schedule
            // has to match.
            return host.Service.Data.Schedules.Single(s => s.ScheduleID.ToString().Equals(item.GetUserProperty("ZALDAZOScheduleID")));
        }
    }
}
