using System;
using System.Collections.Generic;
using System.Linq;

using DiskCardGame;
using InscryptionAPI.Ascension;
using InscryptionAPI.Guid;
using InscryptionAPI.Saves;
using ModTemplate;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PluginTests
    {
        /// <summary>
        /// The plug-in's GUID, used both as the prefix of its card names and as the key of its
        /// modded save values.
        /// </summary>
        private const string PluginGuid = "galrafen.inscryption.MTGLandsSideDeck";
        /// <summary>
        /// The default land for each of the ten slots, by display name: the five lands in order,
        /// twice. A slot with no saved value reads as the card named GUID_Land plus its entry here.
        /// </summary>
        private static readonly string[] Defaults = { "Plains", "Island", "Swamp", "Mountain", "Forest", "Plains", "Island", "Swamp", "Mountain", "Forest" };

        static PluginTests()
        {
            // The plug-in is loaded once for the whole run, as the mod loader loads it.
            new GameObject().AddComponent<Plugin>();
        }

        public PluginTests()
        {
            // xUnit builds a new instance for each test, so this runs before every test and drops
            // whatever slots the previous test saved.
            ModdedSaveManager.SaveData = new ModdedSaveData();
        }

        private static string[] DisplayNames(IEnumerable<CardInfo> cards)
        {
            return cards.Select(card => card.displayedName).ToArray();
        }

        private static string[] Shown(AscensionRunSetupScreenBase screen)
        {
            return DisplayNames(screen.cards.Select(card => card.Info));
        }

        private static AscensionRunSetupScreenBase OpenScreen()
        {
            // Assert.Single fails the test unless exactly one screen type is registered, which the
            // plug-in load in the static constructor provides.
            AscensionRunSetupScreenBase screen = (AscensionRunSetupScreenBase)Activator.CreateInstance(Assert.Single(AscensionScreenManager.registeredScreens));
            screen.InitializeScreen(new GameObject());
            screen.OnEnable();
            return screen;
        }

        [Fact]
        public void LoadingAddsTheFiveLands()
        {
            string[] colours = { "White", "Blue", "Black", "Red", "Green" };
            for (int i = 0; i < 5; i++)
            {
                CardInfo land = CardLoader.GetCardByName($"{PluginGuid}_Land{Defaults[i]}");
                Assert.Equal(Defaults[i], land.displayedName);
                Assert.Equal(0, land.baseAttack);
                Assert.Equal(2, land.baseHealth);
                Assert.True(land.terrain);
                // GuidManager returns the same number for the same type, GUID and name, so this
                // matches only if the plug-in asked for that exact name under the currency mod's
                // GUID.
                Assert.Equal(new[] { GuidManager.GetEnumValue<Ability>("galrafen.inscryption.CustomCurrency", $"Tap for {colours[i]} Mana") }, land.abilities);
                Assert.NotNull(land.portrait);
                Assert.NotNull(land.pixelPortrait);
            }
        }

        [Fact]
        public void SideDeckFollowsTheSavedLands()
        {
            Assert.Equal(Defaults, DisplayNames(new Part1CardDrawPiles().SideDeckData));
            // Setting a slot property writes the save and the next SideDeckData read picks it up,
            // so only the first and last of the ten cards change.
            Plugin.Land0 = $"{PluginGuid}_LandForest";
            Plugin.Land9 = $"{PluginGuid}_LandPlains";
            Assert.Equal(new[] { "Forest", "Island", "Swamp", "Mountain", "Forest", "Plains", "Island", "Swamp", "Mountain", "Plains" }, DisplayNames(new Part1CardDrawPiles().SideDeckData));
        }

        [Fact]
        public void ScreenOpensOnTheFirstFiveSlotsAndSavesAllTen()
        {
            AscensionRunSetupScreenBase screen = OpenScreen();
            Assert.Equal("Set Lands", screen.headerText);
            Assert.Equal(Defaults.Take(5), Shown(screen));
            for (int i = 0; i < 10; i++)
            {
                Assert.Equal($"{PluginGuid}_Land{Defaults[i]}", ModdedSaveManager.SaveData.GetValue(PluginGuid, $"Land{i}"));
            }
        }

        [Fact]
        public void ClickCyclesTheSlotAndSavesIt()
        {
            AscensionRunSetupScreenBase screen = OpenScreen();
            // Each click moves the clicked card's slot to the next land in the Defaults order,
            // wrapping from Forest to Plains, so after five clicks slot 0 is back to Plains.
            foreach (string land in new[] { "Island", "Swamp", "Mountain", "Forest", "Plains" })
            {
                screen.CardClicked(screen.cards[0]);
                Assert.Equal(land, Shown(screen)[0]);
                Assert.Equal($"{PluginGuid}_Land{land}", Plugin.Land0);
            }
            // Slot 2 goes from Swamp to Mountain; the null click after it, as the start program
            // passes for a place off the page, is expected to change nothing.
            screen.CardClicked(screen.cards[2]);
            screen.CardClicked(null);
            Assert.Equal(new[] { "Plains", "Island", "Mountain", "Mountain", "Forest" }, Shown(screen));
            Assert.Equal(new[] { "Plains", "Island", "Mountain" }, DisplayNames(Plugin.LandDistribution.Take(3)));
        }

        [Fact]
        public void ArrowsPageThroughTheTenSlotsAndStopAtTheEnds()
        {
            AscensionRunSetupScreenBase screen = OpenScreen();
            // The page shows five slots from an offset; pressing left at offset 0 keeps the first
            // five slots on show.
            screen.LeftButtonClicked(null);
            Assert.Equal(Defaults.Take(5), Shown(screen));
            screen.RightButtonClicked(null);
            Assert.Equal(Defaults.Skip(1).Take(5), Shown(screen));
            // With the page at offset 1, card 4 is slot 5, so Land5 turns from Plains to Island
            // while Land0 stays Plains.
            screen.CardClicked(screen.cards[4]);
            Assert.Equal($"{PluginGuid}_LandIsland", Plugin.Land5);
            Assert.Equal($"{PluginGuid}_LandPlains", Plugin.Land0);
            for (int i = 0; i < 10; i++)
            {
                // Ten presses from offset 1 are expected to stop at offset 5, the last page,
                // showing slots 5 to 9: the changed Island, then Island, Swamp, Mountain and
                // Forest.
                screen.RightButtonClicked(null);
            }
            Assert.Equal(new[] { "Island", "Island", "Swamp", "Mountain", "Forest" }, Shown(screen));
        }

        [Fact]
        public void SavedSlotsFallBackToDefaultsAndTakeTenCards()
        {
            // An empty saved value is expected to read back as the slot's default, here Mountain
            // for slot 3.
            Plugin.Land3 = "";
            Assert.Equal($"{PluginGuid}_LandMountain", Plugin.Land3);
            List<CardInfo> lands = Plugin.LandDistribution;
            // The setter is expected to reject a list of nine cards with this exception.
            Assert.Throws<ArgumentOutOfRangeException>(() => Plugin.LandDistribution = lands.GetRange(0, 9));
        }
    }
}
