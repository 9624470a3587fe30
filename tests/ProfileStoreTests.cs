using System.IO;
using Xunit;

public class ProfileStoreTests
{
	[Fact]
	public void CreatedProfileIsListedAndReadsBack_DamagedFileLeftOut()
	{
		using (var home = new TempHome())
		{
			s_SaveData.CreateNewProfile("Alice");
			s_Player.saveData.data[0].coins = 7;
			s_Player.saveData.difficulty = 1;
			s_SaveData.SaveCurrentProfile();
			string saves = s_SaveData.GetCrossPlatformAppDataPath() + "/Saves";
			File.WriteAllText(saves + "/damaged.sav", "not a profile");

			s_SaveData.LoadProfilesList();

			var profile = Assert.Single(s_SaveData.profiles);
			Assert.Equal("Alice", profile.name);
			SaveData read = s_SaveData.LoadProfileData(new FileInfo(profile.file));
			Assert.Equal(7, read.data[0].coins);
			Assert.Equal(1, read.difficulty);
			Assert.Equal(profile.file, s_SaveData.lastProfile);
		}
	}
}
