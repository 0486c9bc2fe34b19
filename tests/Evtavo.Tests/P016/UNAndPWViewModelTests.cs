using Evtavo.ViPlex.Express.Views.ViewModel;
using Xunit;

namespace Evtavo.Tests.P016
{
    /// <summary>
    /// The user name and password dialog hands only what its rules let through.
    /// </summary>
    public class UNAndPWViewModelTests
    {
        [Fact]
        public void Password_takes_printable_ascii_and_keeps_the_last_good_one()
        {
            var vm = new UNAndPWViewModel();
            Assert.Equal("admin", vm.User);
            vm.Password = "Ab1!~@";
            Assert.Equal("Ab1!~@", vm.Password);
            vm.Password = "ab c";
            Assert.Equal("Ab1!~@", vm.Password);
            vm.Password = "密码1";
            Assert.Equal("Ab1!~@", vm.Password);
        }
    }
}
