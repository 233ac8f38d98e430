/*
 * Checks that game state survives a restart. A GameControl writes its data to playerWizardData.dat
 * under the persistent data path, and after EngineHost.Reset a newly added GameControl reads it
 * back. Empty or truncated save text must leave the defaults in place, and a second GameControl
 * must give way to the first. WPDataStore must round-trip a WizardGameData through PlayerPrefs.
 * Each test begins with World.NewGame or World.Reset.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SaveTests
    {
        [Fact]
        public void GameControlSavesAndTheNextGameLoadsIt()
        {
            // The four changed values cover a plain field, a spell record looked up by name and an
            // indexed flag, so each kind of saved field is checked.
            GameControl control = World.NewGame();
            control.WizardGold = 321;
            control.GetSpellData("IceRock").spellLevel = 2;
            control.TaleShowed[1] = true;
            // Saving has to come before the reset, because the reload below can only match values
            // that this call wrote.
            control.SaveWizardGameData();

            // After EngineHost.Reset the values can only match if the new GameControl loaded them
            // from the save, and that GameControl is also expected to become GameControl.instance.
            EngineHost.Reset();
            GameControl next = World.AddGameControl();

            Assert.Same(next, GameControl.instance);
            Assert.Equal(321, next.WizardGold);
            Assert.Equal(2, next.GetSpellData("IceRock").spellLevel);
            Assert.True(next.TaleShowed[1]);
        }

        /// <summary>
        /// The two cases are an empty file and JSON cut off after its first key. The test expects
        /// loading to leave gold at 0 and the spell tree at 10 entries.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("{\"wizardGold\": ")]
        public void AnEmptyOrBrokenSaveLeavesTheDefaults(string save)
        {
            World.Reset();
            // The file is written after World.Reset and before AddGameControl, so the broken text
            // is what the new GameControl finds when it starts.
            File.WriteAllText(Application.persistentDataPath + "/playerWizardData.dat", save);

            GameControl control = World.AddGameControl();

            Assert.Equal(0, control.WizardGold);
            // A tree of 10 spells shows that the defaults were built rather than replaced by a
            // failed parse.
            Assert.Equal(10, control.WizardSpellTree.Length);
        }

        [Fact]
        public void AnotherGameControlGivesWayToTheFirst()
        {
            GameControl first = World.NewGame();
            GameControl second = World.AddGameControl();
            // One frame lets the second instance give way. Unity's overloaded == reports a
            // destroyed object as null, which Assert.Null would not see, so the check uses ==
            // null.
            EngineHost.RunFrame();

            Assert.Same(first, GameControl.instance);
            Assert.True(second == null);
        }

        [Fact]
        public void WPDataStoreKeepsTheGameInPlayerPrefs()
        {
            World.Reset();
            var store = new WPDataStore();
            // With nothing stored yet, loading returns null rather than the defaults that were
            // passed in.
            Assert.Null(store.LoadDataOnWP(NewData()));

            WizardGameData data = NewData();
            data.wizardGold = 77;
            data.actualLevel = "Level3";
            data.wizardSpellTree[0].spellLevel = 3;
            data.wizardLevelData[0].goldGained[1] = true;
            data.shopElements[0].equipped = true;
            data.gameSettings.soundFx = 0.5f;
            data.tutorial[2] = true;
            store.SaveDataOnWP(data);
            // Changing a plain wizardGold key after saving shows that the store does not take its
            // gold from that key, since 77 must still load.
            PlayerPrefs.SetInt("wizardGold", 1);
            EngineHost.Reset();

            WizardGameData loaded = store.LoadDataOnWP(NewData());

            Assert.Equal(77, loaded.wizardGold);
            Assert.Equal("Level3", loaded.actualLevel);
            Assert.Equal(3, loaded.wizardSpellTree[0].spellLevel);
            Assert.True(loaded.wizardLevelData[0].goldGained[1]);
            Assert.True(loaded.shopElements[0].equipped);
            Assert.Equal(0.5f, loaded.gameSettings.soundFx);
            Assert.True(loaded.tutorial[2]);
        }

        /// <summary>
        /// Builds the smallest complete WizardGameData, with one spell, one level and one shop
        /// element and every array and settings object present, so saving and loading meet no null
        /// members.
        /// </summary>
        private static WizardGameData NewData() => new WizardGameData
        {
            wizardRequiredExpToLevelUp = new int[2],
            wizardSpellTree = new[] { new WizardSpellData { requiredExperienceToNextLevel = new int[3] } },
            wizardLevelData = new[] { new WizardLevelData { requiredScoreForReward = new int[3], goldGained = new bool[3] } },
            shopElements = new[] { new ShopElementData() },
            tutorial = new bool[3],
            gameSettings = new Settings(),
            adsSettings = new AdsSettings()
        };
    }
}
