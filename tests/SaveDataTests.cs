/*
 * Runs against an empty temporary folder that replaces persistentDataPath, so reading copies the
 * shipped default there and saving never touches the game's own data. The constructor boots the
 * game before swapping the path. Dispose restores the path, deletes the folder and reloads the
 * manager from the real save, so later tests see that save again.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The save file in the data folder, the shipped default and its version rule, money.</summary>
	public class SaveDataTests : GameTest, IDisposable
	{
		readonly string gameData;
		/// <summary>
		/// xUnit creates a new instance for each test, so every test gets its own GUID-named
		/// folder.
		/// </summary>
		readonly string folder = Path.Combine(Path.GetTempPath(), "icecream-save-" + Guid.NewGuid().ToString("N"));
		readonly string defaultText;

		public SaveDataTests()
		{
			Boot();
			gameData = Application.persistentDataPath;
			Directory.CreateDirectory(folder);
			Application.persistentDataPath = folder;
			defaultText = File.ReadAllText(Path.Combine(Host.resourcesFolder, "savedata", "savedata.xml"));
		}

		void IDisposable.Dispose()
		{
			Application.persistentDataPath = gameData;
			Directory.Delete(folder, true);
			IcecreamSaveDataManager.Load();
			Dispose();
		}

		string SaveFile { get { return Path.Combine(folder, "savedata.xml"); } }

		[Fact]
		public void TheFirstReadCopiesTheShippedDefault()
		{
			SaveData data = new SaveDataReader().Read();
			Assert.Equal(defaultText, File.ReadAllText(SaveFile));
			Assert.True(Directory.Exists(Path.Combine(folder, "texture")));
			// The shipped default holds four containers and eight tastes.
			Assert.Equal(4, data.containerDatas.Length);
			Assert.Equal(8, data.tasteDatas.Length);
		}

		/// <summary>
		/// The default has version 1.01 and 0 money. Each case writes it back with another version
		/// and 50 money. Version 1 is older, so it is replaced and money reads 0; 1.01 and 2 are
		/// kept and read 50.
		/// </summary>
		[Theory]
		[InlineData("1", 0)]
		[InlineData("1.01", 50)]
		[InlineData("2", 50)]
		public void ASaveOlderThanTheDefaultIsReplacedByIt(string version, int money)
		{
			File.WriteAllText(SaveFile, defaultText.Replace("<version>1.01</version>", "<version>" + version + "</version>")
				.Replace("<money>0</money>", "<money>50</money>"));
			Assert.Equal(money, new SaveDataReader().Read().money);
		}

		[Fact]
		public void MoneyAndContainersAreChangedAndSaved()
		{
			IcecreamSaveDataManager.Load();
			IcecreamSaveDataManager.AddMoney(20);
			// Adding 20 and then -25 gives -5, so money may go negative. Container 2 of the four
			// gets 11 balls, and id 9 lies outside the four and is not added.
			IcecreamSaveDataManager.AddMoney(-25);
			IcecreamSaveDataManager.SetDataForOneIcecreamContainer(new IcecreamContainerData { containerId = 2, ballCount = 11 });
			IcecreamSaveDataManager.SetDataForOneIcecreamContainer(new IcecreamContainerData { containerId = 9, ballCount = 7 });
			IcecreamSaveDataManager.Save();

			IcecreamSaveDataManager.Load();
			Assert.Equal(-5, IcecreamSaveDataManager.GetMoney());
			Assert.Equal(new[] { 0, 0, 11, 0 }, IcecreamSaveDataManager.GetContainerData().Select(d => d.ballCount));
			Assert.DoesNotContain(IcecreamSaveDataManager.GetContainerData(), d => d.containerId == 9);
		}
	}
}
