using Evtavo.Platform.Global;
using Xunit;

namespace Evtavo.Tests
{
    // The brightness plan's time of day becomes the cron string sent to the terminal.
    public class CronExpressionTests
    {
        [Fact]
        public void TimeOfDayAndWeekDaysBecomeCron()
        {
            Assert.Equal("0 30 8 * * 2,3 *", CronExpressionGenerat.GeneratCronExpression("8:30:0", weekDays: "2,3"));
        }

        [Fact]
        public void OutOfRangeTimeFallsBackToMidnight()
        {
            Assert.Equal("0 0 0 * * ? *", CronExpressionGenerat.GeneratCronExpression("25:00:00"));
        }
    }
}
