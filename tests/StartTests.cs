using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void TheProgramStartsAtTheLogo()
		{
			using (var play = new Play("Logo"))
			{
				Assert.Contains("Logo", play.Run("scene"));
			}
		}
	}
}
