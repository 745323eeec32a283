/*
 * Registers five terrain land cards and keeps a ten-slot land side deck in modded save data under
 * the keys Land0 to Land9. A Harmony prefix replaces the getter of Part1CardDrawPiles.SideDeckData
 * so that it returns this list. An ascension setup screen shows the ten slots five at a time.
 * Clicking a card there moves it to the next land in the cycle and writes the whole list back to
 * save data. Cards must be registered before LandDistribution is read, because its getter resolves
 * the saved names through CardLoader.
 */
using System;
using System.Collections.Generic;

using BepInEx;
using UnityEngine;
using HarmonyLib;
using DiskCardGame;
using InscryptionAPI.Card;
using InscryptionAPI.Guid;
using InscryptionAPI.Ascension;

using GBC;
namespace ModTemplate
{
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    [BepInDependency("cyantist.inscryption.api", BepInDependency.DependencyFlags.HardDependency)]
    [BepInDependency("galrafen.inscryption.CustomCurrency", BepInDependency.DependencyFlags.HardDependency)]

    public class Plugin : BaseUnityPlugin
    {
        private const string PluginGuid = "galrafen.inscryption.MTGLandsSideDeck";
        private const string PluginName = "MTGLandsSideDeck";
        private const string PluginVersion = "1.0.0";


        /// <summary>
        /// The order matters: the cards are registered first so that later name lookups can
        /// resolve. Then the setup screen is registered, and last the side-deck patch is applied.
        /// </summary>
        private void Awake()
        {
            Logger.LogInfo($"Loaded MTGLandsSideDeck!");
            RegisterCards();
            InscryptionAPI.Ascension.AscensionScreenManager.RegisterScreen<LandSelectionAscensionScreen>();
            Harmony harmony = new Harmony(PluginGuid);
            Part1CardDrawPiles_SideDeckData_Patch.Register(harmony);
        }

        /// <summary>
        /// Each land is created with 0 attack and 2 health and marked as terrain. It gets the
        /// mana-tap ability that GuidManager resolves by name from the CustomCurrency plugin's
        /// GUID. Its 3D and pixel portraits come from the given file names.
        /// </summary>
        private void RegisterCards()
        {
            var landPlains = CardManager.New(PluginGuid, "LandPlains", "Plains", 0, 2).SetTerrain().AddAbilities(GuidManager.GetEnumValue<DiskCardGame.Ability>("galrafen.inscryption.CustomCurrency", "Tap for White Mana"));
            landPlains.SetPortrait("portrait_LandPlains.png");
            landPlains.SetPixelPortrait("pixelportrait_LandPlains.png");
            var landIsland = CardManager.New(PluginGuid, "LandIsland", "Island", 0, 2).SetTerrain().AddAbilities(GuidManager.GetEnumValue<DiskCardGame.Ability>("galrafen.inscryption.CustomCurrency", "Tap for Blue Mana"));
            landIsland.SetPortrait("portrait_LandIsland.png");
            landIsland.SetPixelPortrait("pixelportrait_LandIsland.png");
            var landSwamp = CardManager.New(PluginGuid, "LandSwamp", "Swamp", 0, 2).SetTerrain().AddAbilities(GuidManager.GetEnumValue<DiskCardGame.Ability>("galrafen.inscryption.CustomCurrency", "Tap for Black Mana"));
            landSwamp.SetPortrait("portrait_LandSwamp.png");
            landSwamp.SetPixelPortrait("pixelportrait_LandSwamp.png");
            var landMountain = CardManager.New(PluginGuid, "LandMountain", "Mountain", 0, 2).SetTerrain().AddAbilities(GuidManager.GetEnumValue<DiskCardGame.Ability>("galrafen.inscryption.CustomCurrency", "Tap for Red Mana"));
            landMountain.SetPortrait("portrait_LandMountain.png");
            landMountain.SetPixelPortrait("pixelportrait_LandMountain.png");
            var landForest = CardManager.New(PluginGuid, "LandForest", "Forest", 0, 2).SetTerrain().AddAbilities(GuidManager.GetEnumValue<DiskCardGame.Ability>("galrafen.inscryption.CustomCurrency", "Tap for Green Mana"));
            landForest.SetPortrait("portrait_LandForest.png");
            landForest.SetPixelPortrait("pixelportrait_LandForest.png");

        }
        /// <summary>
        /// The getter builds a new list of ten CardInfo on every call, one for each saved slot name
        /// in order. The setter stores only the name of each of the first ten elements. A list with
        /// fewer than ten entries makes value[i] throw, and any extra entries are ignored.
        /// </summary>
        public static List<CardInfo> LandDistribution
        {
            get
            {
                List<CardInfo> ret = new List<CardInfo>();
                // CardLoader.GetCardByName is looked up by the full card name, which is the plugin
                // GUID, an underscore, then the internal name given in RegisterCards, for example
                // "galrafen.inscryption.MTGLandsSideDeck_LandPlains".
                ret.Add(CardLoader.GetCardByName(Land0));
                // On a fresh save the defaults fill slots 0 to 4 with Plains, Island, Swamp,
                // Mountain and Forest, and slots 5 to 9 repeat that order. This gives two of each
                // land.
                ret.Add(CardLoader.GetCardByName(Land1));
                ret.Add(CardLoader.GetCardByName(Land2));
                ret.Add(CardLoader.GetCardByName(Land3));
                ret.Add(CardLoader.GetCardByName(Land4));
                ret.Add(CardLoader.GetCardByName(Land5));
                ret.Add(CardLoader.GetCardByName(Land6));
                ret.Add(CardLoader.GetCardByName(Land7));
                ret.Add(CardLoader.GetCardByName(Land8));
                ret.Add(CardLoader.GetCardByName(Land9));
                return ret;
            }
            set
            {
                Land0 = value[0].name;
                Land1 = value[1].name;
                Land2 = value[2].name;
                Land3 = value[3].name;
                Land4 = value[4].name;
                Land5 = value[5].name;
                Land6 = value[6].name;
                Land7 = value[7].name;
                Land8 = value[8].name;
                Land9 = value[9].name;
            }
        }

        /// <summary>
        /// If the saved value is null or empty, the getter falls back to this slot's default full
        /// card name. The setter writes the string as given, without checking that a card with that
        /// name exists.
        /// </summary>
        public static string Land0
        {
            get
            {
                var temp = InscryptionAPI.Saves.ModdedSaveManager.SaveData.GetValue(PluginGuid, "Land0");
                return string.IsNullOrEmpty(temp) ? $"{PluginGuid}_LandPlains" : temp;
            }
            set
            {
                InscryptionAPI.Saves.ModdedSaveManager.SaveData.SetValue(PluginGuid, "Land0", value);
            }
        }
        /// <summary>
        /// Land1 to Land9 repeat the Land0 pattern with their own save key. Their defaults follow
        /// the Plains, Island, Swamp, Mountain, Forest order, so slot n defaults to the land at
        /// position n mod 5.
        /// </summary>
        public static string Land1
        {
            get
            {
                var temp = InscryptionAPI.Saves.ModdedSaveManager.SaveData.GetValue(PluginGuid, "Land1");
                return string.IsNullOrEmpty(temp) ? $"{PluginGuid}_LandIsland" : temp;
            }
            set
            {
                InscryptionAPI.Saves.ModdedSaveManager.SaveData.SetValue(PluginGuid, "Land1", value);
            }
        }
        public static string Land2
        {
            get
            {
                var temp = InscryptionAPI.Saves.ModdedSaveManager.SaveData.GetValue(PluginGuid, "Land2");
                return string.IsNullOrEmpty(temp) ? $"{PluginGuid}_LandSwamp" : temp;
            }
            set
            {
                InscryptionAPI.Saves.ModdedSaveManager.SaveData.SetValue(PluginGuid, "Land2", value);
            }
        }
        public static string Land3
        {
            get
            {
                var temp = InscryptionAPI.Saves.ModdedSaveManager.SaveData.GetValue(PluginGuid, "Land3");
                return string.IsNullOrEmpty(temp) ? $"{PluginGuid}_LandMountain" : temp;
            }
            set
            {
                InscryptionAPI.Saves.ModdedSaveManager.SaveData.SetValue(PluginGuid, "Land3", value);
            }
        }
        public static string Land4
        {
            get
            {
                var temp = InscryptionAPI.Saves.ModdedSaveManager.SaveData.GetValue(PluginGuid, "Land4");
                return string.IsNullOrEmpty(temp) ? $"{PluginGuid}_LandForest" : temp;
            }
            set
            {
                InscryptionAPI.Saves.ModdedSaveManager.SaveData.SetValue(PluginGuid, "Land4", value);
            }
        }
        public static string Land5
        {
            get
            {
                var temp = InscryptionAPI.Saves.ModdedSaveManager.SaveData.GetValue(PluginGuid, "Land5");
                return string.IsNullOrEmpty(temp) ? $"{PluginGuid}_LandPlains" : temp;
            }
            set
            {
                InscryptionAPI.Saves.ModdedSaveManager.SaveData.SetValue(PluginGuid, "Land5", value);
            }
        }
        public static string Land6
        {
            get
            {
                var temp = InscryptionAPI.Saves.ModdedSaveManager.SaveData.GetValue(PluginGuid, "Land6");
                return string.IsNullOrEmpty(temp) ? $"{PluginGuid}_LandIsland" : temp;
            }
            set
            {
                InscryptionAPI.Saves.ModdedSaveManager.SaveData.SetValue(PluginGuid, "Land6", value);
            }
        }
        public static string Land7
        {
            get
            {
                var temp = InscryptionAPI.Saves.ModdedSaveManager.SaveData.GetValue(PluginGuid, "Land7");
                return string.IsNullOrEmpty(temp) ? $"{PluginGuid}_LandSwamp" : temp;
            }
            set
            {
                InscryptionAPI.Saves.ModdedSaveManager.SaveData.SetValue(PluginGuid, "Land7", value);
            }
        }
        public static string Land8
        {
            get
            {
                var temp = InscryptionAPI.Saves.ModdedSaveManager.SaveData.GetValue(PluginGuid, "Land8");
                return string.IsNullOrEmpty(temp) ? $"{PluginGuid}_LandMountain" : temp;
            }
            set
            {
                InscryptionAPI.Saves.ModdedSaveManager.SaveData.SetValue(PluginGuid, "Land8", value);
            }
        }
        public static string Land9
        {
            get
            {
                var temp = InscryptionAPI.Saves.ModdedSaveManager.SaveData.GetValue(PluginGuid, "Land9");
                return string.IsNullOrEmpty(temp) ? $"{PluginGuid}_LandForest" : temp;
            }
            set
            {
                InscryptionAPI.Saves.ModdedSaveManager.SaveData.SetValue(PluginGuid, "Land9", value);
            }
        }

        /// <summary>
        /// Holds the side-deck patch so that Register can apply it on its own.
        /// </summary>
        public class Part1CardDrawPiles_SideDeckData_Patch
        {
            public static void Register(Harmony harmony)
            {
                // PatchAll with a type applies only the Harmony attributes declared on that nested
                // class, which here is the one SideDeckData prefix.
                harmony.PatchAll(typeof(Plugin.Part1CardDrawPiles_SideDeckData_Patch));
            }

            /// <summary>
            /// Returning false from this prefix skips the game's own getter entirely. The Part 1
            /// side deck is then always the ten saved lands, rebuilt freshly from save data on each
            /// access.
            /// </summary>
            [HarmonyPatch(typeof(Part1CardDrawPiles), "SideDeckData", MethodType.Getter)]
            [HarmonyPrefix]
            public static bool OnSideDeckData(ref List<CardInfo> __result)
            {
                __result = LandDistribution;
                return false;
            }
        }


        /// <summary>
        /// A setup screen in the ascension run menu that lets the player choose which land fills
        /// each of the ten side-deck slots.
        /// </summary>
        [AscensionScreenSort(AscensionScreenSort.Direction.PrefersEnd)]
        public class LandSelectionAscensionScreen : AscensionRunSetupScreenBase
        {
            /// <summary>
            /// Set from InitializeScreen, so it points to the most recently initialized screen.
            /// </summary>
            public static LandSelectionAscensionScreen Instance;
            public override string headerText => "Set Lands";
            /// <summary>
            /// Index of the first of the five visible slots. The buttons keep it between 0 and 5,
            /// so GetRange(scrollIndex, 5) never reads past slot 9.
            /// </summary>
            public int scrollIndex = 0;
            /// <summary>
            /// Working copy of the slot list. It is loaded in OnEnable and saved after every click.
            /// </summary>
            public List<CardInfo> lands;
            public override bool showCardDisplayer => true;
            public override bool showCardPanel => true;

            public override void InitializeScreen(GameObject partialScreen)
            {
                Instance = this;
            }
            /// <summary>
            /// Finds the clicked card's position with IndexOf and removes that entry. It then gives
            /// the displayed card the next land in the cycle and inserts the new info at the same
            /// position, so the slot order is kept. For example, clicking a Swamp in slot 2 puts a
            /// Mountain into slot 2. A card whose name matches none of the five branches keeps its
            /// info and is put back unchanged.
            /// </summary>
            public override void CardClicked(PixelSelectableCard card)
            {
                if (card != null && card.Info != null)
                {
                    int target_idx = lands.IndexOf(card.Info);

                    // The LandIndex extended property is read before the swap and copied onto the
                    // replacement, so it follows the slot through each change.
                    string index = card.Info.GetExtendedProperty("LandIndex");

                    lands.RemoveAt(target_idx);
                    if (card.Info.name == $"{Plugin.PluginGuid}_LandPlains") { card.SetInfo(DiskCardGame.CardLoader.GetCardByName($"{Plugin.PluginGuid}_LandIsland").SetExtendedProperty("LandIndex", index)); }
                    else if (card.Info.name == $"{Plugin.PluginGuid}_LandIsland") { card.SetInfo(DiskCardGame.CardLoader.GetCardByName($"{Plugin.PluginGuid}_LandSwamp").SetExtendedProperty("LandIndex", index)); }
                    else if (card.Info.name == $"{Plugin.PluginGuid}_LandSwamp") { card.SetInfo(DiskCardGame.CardLoader.GetCardByName($"{Plugin.PluginGuid}_LandMountain").SetExtendedProperty("LandIndex", index)); }
                    else if (card.Info.name == $"{Plugin.PluginGuid}_LandMountain") { card.SetInfo(DiskCardGame.CardLoader.GetCardByName($"{Plugin.PluginGuid}_LandForest").SetExtendedProperty("LandIndex", index)); }
                    else if (card.Info.name == $"{Plugin.PluginGuid}_LandForest") { card.SetInfo(DiskCardGame.CardLoader.GetCardByName($"{Plugin.PluginGuid}_LandPlains").SetExtendedProperty("LandIndex", index)); }
                    // By this point card.Info refers to the replacement land, because SetInfo was
                    // called in the branch above.
                    lands.Insert(target_idx, card.Info);

                    // The whole list is persisted on each click. The side deck in the next run
                    // therefore reflects the change without any separate confirm step.
                    Plugin.LandDistribution = lands;

                    ShowPage();
                }

            }
            public override void OnEnable()
            {
                base.OnEnable();
                // Reading and then writing back stores the resolved names, including any defaults,
                // into all ten save keys. scrollIndex is not reset, so the screen reopens at the
                // page where it was left.
                lands = LandDistribution;
                LandDistribution = lands;
                ShowPage();
            }

            public void ShowPage()
            {
                // Shows five consecutive slots starting at scrollIndex. For example, a scrollIndex
                // of 3 shows slots 3 to 7.
                base.ShowCards(lands.GetRange(scrollIndex, 5));
            }

            public override void LeftButtonClicked(MainInputInteractable button)
            {
                // Moves back one slot, but stops at 0.
                if (scrollIndex > 0)
                {
                    scrollIndex -= 1;
                    ShowPage();
                }
            }

            public override void RightButtonClicked(MainInputInteractable button)
            {
                // Moves forward one slot, but stops at 5, where the page shows slots 5 to 9.
                if (scrollIndex < 5)
                {
                    scrollIndex += 1;
                    ShowPage();
                }
            }
        }
    }
}
