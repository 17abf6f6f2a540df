/*
 * Holds one recurrence rule as flat flags and numbers: a master Recurrence switch, a switch per
 * kind (daily, weekly, monthly, yearly), interval counts, weekday flags, day and month selectors
 * and end conditions. Equals and GetHashCode together give the class value equality, which
 * hash-based collections rely on to match two instances. Both treat every non-recurring pattern as
 * one and the same value, ignoring its other fields. For recurring patterns, Equals compares every
 * property, including SequenceID.
 */
namespace Rentarel.ZALDAZO.OutlookAddin
{
    public class ZALDAZORecurrencePattern
    {
        /// <summary>
        ///  Parts of Recurring Items: http://msdn.microsoft.com/en-us/library/office/ee157257(v=exchg.80).aspx
        /// </summary>

        public bool Recurrence { get; set; }
        /// <summary>
        /// The kind flags are compared one by one and are not checked for exclusivity, so a pattern
        /// with both DailyRecurrence and WeeklyRecurrence set is accepted and compared like any
        /// other.
        /// </summary>
        public bool DailyRecurrence { get; set; }
        public int IntervalDays { get; set; }
        public bool EveryWeekDay { get; set; }
        public bool WeeklyRecurrence { get; set; }
        public int IntervalWeeks { get; set; }
        /// <summary>
        /// Each weekday flag is compared on its own, whichever kind flag is set, so two recurring
        /// patterns are equal only if all seven flags match.
        /// </summary>
        public bool OnMonday { get; set; }
        public bool OnTuesday { get; set; }
        public bool OnWednesday { get; set; }
        public bool OnThursday { get; set; }
        public bool OnFriday { get; set; }
        public bool OnSaturday { get; set; }
        public bool OnSunday { get; set; }
        public bool MonthlyRecurrence { get; set; }
        public bool YearlyRecurrence { get; set; }
        public bool BySpecificDay { get; set; }
        public int OnWhichDay { get; set; }
        public int IntervalMonths { get; set; }
        public int DayID { get; set; }
        public int MonthID { get; set; }
        /// <summary>
        /// NoEndDate, NumberOfOccurrences and EndByDate are compared independently, so a differing
        /// count makes two recurring patterns unequal even when both have NoEndDate set.
        /// </summary>
        public bool NoEndDate { get; set; }
        public int NumberOfOccurrences { get; set; }
        public bool EndByDate { get; set; }

        /// <summary>
        /// SequenceID takes part in equality and hashing, so two recurring patterns with the same
        /// schedule but different SequenceID values are unequal.
        /// </summary>
        public int SequenceID { get; set; }

        /// <summary>
        /// A new instance is non-recurring, with every flag false and every number zero, so it
        /// equals any other non-recurring pattern whatever that pattern's other fields hold.
        /// </summary>
        public ZALDAZORecurrencePattern()
        {
            this.Recurrence = false;
            this.DailyRecurrence = false;
            this.IntervalDays = 0;
            this.EveryWeekDay = false;
            this.WeeklyRecurrence = false;
            this.IntervalWeeks = 0;
            this.OnMonday = false;
            this.OnTuesday = false;
            this.OnWednesday = false;
            this.OnThursday = false;
            this.OnFriday = false;
            this.OnSaturday = false;
            this.OnSunday = false;
            this.MonthlyRecurrence = false;
            this.YearlyRecurrence = false;
            this.BySpecificDay = false;
            this.OnWhichDay = 0;
            this.IntervalMonths = 0;
            this.DayID = 0;
            this.MonthID = 0;
            this.NoEndDate = false;
            this.NumberOfOccurrences = 0;
            this.EndByDate = false;
            this.SequenceID = 0;
        }

        public override bool Equals(object obj)
        {
            ZALDAZORecurrencePattern objectToTest = new ZALDAZORecurrencePattern();

            //need to check the type of this object is ZALDAZORecurrencePattern.
            if (obj != null && obj.GetType() == typeof(ZALDAZORecurrencePattern))
            {
                // The exact runtime type was matched above, so this cast cannot fail; an instance
                // of a derived class fails that match and returns false, as do null and any other
                // type.
                objectToTest = (ZALDAZORecurrencePattern)obj;
            }
            else
            {
                return false;
            } 
            
            //if both are false then it is not even a recurring item and will always return true
            if (this.Recurrence == false && objectToTest.Recurrence == false)
            {
                // Example: a pattern with Recurrence false and IntervalDays 3 equals one with
                // Recurrence false and IntervalDays 0, because no other field is read.
                return true;
            }
            else if (this.Recurrence == false && objectToTest.Recurrence == true)
            {
                // The Recurrence flags differ here, so the schedule fields are never compared.
                return false;
            }
            else if (this.Recurrence == true && objectToTest.Recurrence == false)
            {
                return false;
            }
            

            //then check if they are the same type (daily, weekly, monthly or yearly)
            if (!this.DailyRecurrence.Equals(objectToTest.DailyRecurrence))
                return false;
            else if (!this.IntervalDays.Equals(objectToTest.IntervalDays))
                return false;
            else if (!this.EveryWeekDay.Equals(objectToTest.EveryWeekDay))
                return false;
            else if (!this.WeeklyRecurrence.Equals(objectToTest.WeeklyRecurrence))
                return false;
            else if (!this.IntervalWeeks.Equals(objectToTest.IntervalWeeks))
                return false;
            else if (!this.OnMonday.Equals(objectToTest.OnMonday))
                return false;
            else if (!this.OnTuesday.Equals(objectToTest.OnTuesday))
                return false;
            else if (!this.OnWednesday.Equals(objectToTest.OnWednesday))
                return false;
            else if (!this.OnThursday.Equals(objectToTest.OnThursday))
                return false;
            else if (!this.OnFriday.Equals(objectToTest.OnFriday))
                return false;
            else if (!this.OnSaturday.Equals(objectToTest.OnSaturday))
                return false;
            else if (!this.OnSunday.Equals(objectToTest.OnSunday))
                return false;
            else if (!this.MonthlyRecurrence.Equals(objectToTest.MonthlyRecurrence))
                return false;
            else if (!this.YearlyRecurrence.Equals(objectToTest.YearlyRecurrence))
                return false;
            else if (!this.BySpecificDay.Equals(objectToTest.BySpecificDay))
                return false;
            else if (!this.OnWhichDay.Equals(objectToTest.OnWhichDay))
                return false;
            else if (!this.IntervalMonths.Equals(objectToTest.IntervalMonths))
                return false;
            else if (!this.DayID.Equals(objectToTest.DayID))
                return false;
            else if (!this.MonthID.Equals(objectToTest.MonthID))
                return false;
            else if (!this.NoEndDate.Equals(objectToTest.NoEndDate))
                return false;
            else if (!this.NumberOfOccurrences.Equals(objectToTest.NumberOfOccurrences))
                return false;
            else if (!this.EndByDate.Equals(objectToTest.EndByDate))
                return false;
            else if (!this.SequenceID.Equals(objectToTest.SequenceID))
                return false;
            
            // Reached only when both patterns recur and every field matched; the chain above
            // returns false at the first mismatch, in field order.
            return true;
        }

        public override int GetHashCode()
        {
            // Mirrors the first branch of Equals: every non-recurring pattern hashes to 0, so
            // patterns that Equals treats as equal despite differing fields still share a hash
            // code.
            if (this.Recurrence == false)
            {
                return 0;
            }

            // Each step multiplies the running value by 31 and adds the next field's hash, where a
            // bool gives 1 for true and 0 for false. Example: Recurrence true gives 17*31+1 = 528,
            // then DailyRecurrence false gives 528*31+0 = 16368. Results past int.MaxValue wrap
            // around in the default unchecked context instead of throwing.
            int hash = 17;
            hash = hash * 31 + this.Recurrence.GetHashCode();
            hash = hash * 31 + this.DailyRecurrence.GetHashCode();
            hash = hash * 31 + this.IntervalDays.GetHashCode();
            hash = hash * 31 + this.EveryWeekDay.GetHashCode();
            hash = hash * 31 + this.WeeklyRecurrence.GetHashCode();
            hash = hash * 31 + this.IntervalDays.GetHashCode();
            hash = hash * 31 + this.OnMonday.GetHashCode();
            hash = hash * 31 + this.OnTuesday.GetHashCode();
            hash = hash * 31 + this.OnWednesday.GetHashCode();
            hash = hash * 31 + this.OnThursday.GetHashCode();
            hash = hash * 31 + this.OnFriday.GetHashCode();
            hash = hash * 31 + this.OnSaturday.GetHashCode();
            hash = hash * 31 + this.OnSunday.GetHashCode();
            hash = hash * 31 + this.MonthlyRecurrence.GetHashCode();
            hash = hash * 31 + this.YearlyRecurrence.GetHashCode();
            hash = hash * 31 + this.BySpecificDay.GetHashCode();
            hash = hash * 31 + this.OnWhichDay.GetHashCode();
            hash = hash * 31 + this.IntervalMonths.GetHashCode();
            hash = hash * 31 + this.DayID.GetHashCode();
            hash = hash * 31 + this.MonthID.GetHashCode();
            hash = hash * 31 + this.NoEndDate.GetHashCode();
            hash = hash * 31 + this.NumberOfOccurrences.GetHashCode();
            hash = hash * 31 + this.EndByDate.GetHashCode();
            hash = hash * 31 + this.SequenceID.GetHashCode();
            
            return hash;
        }
    }
}
