// Stand-in for the game's API mod (InscryptionAPI): new cards and their extensions, GUID-keyed enum values,
// the modded save, and the run-setup screens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

using DiskCardGame;
using GBC;
using UnityEngine;

namespace InscryptionAPI.Card
{
    public static class CardManager
    {
        public static CardInfo New(string modPrefix, string name, string displayName, int attack, int health)
        {
            CardInfo card = new CardInfo() { name = $"{modPrefix}_{name}", displayedName = displayName, baseAttack = attack, baseHealth = health };
            CardLoader.allData.Add(card);
            return card;
        }
    }

    public static class CardExtensions
    {
        public static CardInfo SetTerrain(this CardInfo info)
        {
            info.terrain = true;
            return info;
        }

        public static CardInfo AddAbilities(this CardInfo info, params Ability[] abilities)
        {
            info.abilities.AddRange(abilities);
            return info;
        }

        /// <summary>
        /// The art is read from the folder of the calling plug-in's DLL.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CardInfo SetPortrait(this CardInfo info, string pathToArt)
        {
            // This stores the file's raw bytes, where the API loads the art as an image for the
            // card.
            info.portrait = ReadArt(Assembly.GetCallingAssembly(), pathToArt);
            return info;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CardInfo SetPixelPortrait(this CardInfo info, string pathToArt)
        {
            info.pixelPortrait = ReadArt(Assembly.GetCallingAssembly(), pathToArt);
            return info;
        }

        private static byte[] ReadArt(Assembly plugin, string pathToArt)
        {
            return File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(plugin.Location), pathToArt));
        }

        public static string GetExtendedProperty(this CardInfo info, string propertyName)
        {
            info.extendedProperties.TryGetValue(propertyName, out string value);
            return value;
        }

        public static CardInfo SetExtendedProperty(this CardInfo info, string propertyName, string value)
        {
            info.extendedProperties[propertyName] = value;
            return info;
        }
    }
}

namespace InscryptionAPI.Guid
{
    public static class GuidManager
    {
        private static readonly Dictionary<string, int> enumValues = new Dictionary<string, int>();

        public static T GetEnumValue<T>(string guid, string value) where T : Enum
        {
            string key = $"{typeof(T).FullName}_{guid}_{value}";
            if (!enumValues.TryGetValue(key, out int number))
            {
                number = enumValues.Count + 1;
                enumValues[key] = number;
            }
            return (T)Enum.ToObject(typeof(T), number);
        }
    }
}

namespace InscryptionAPI.Saves
{
    /// <summary>
    /// Values are kept only in memory here, while the API writes its modded save to a file
    /// alongside the game's save.
    /// </summary>
    public class ModdedSaveData
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public string GetValue(string guid, string key)
        {
            values.TryGetValue($"{guid}.{key}", out string value);
            return value;
        }

        public void SetValue(string guid, string key, string value)
        {
            values[$"{guid}.{key}"] = value;
        }
    }

    public static class ModdedSaveManager
    {
        public static ModdedSaveData SaveData = new ModdedSaveData();
    }
}

namespace InscryptionAPI.Ascension
{
    public static class AscensionScreenManager
    {
        /// <summary>
        /// The screen types that the run setup opens, in the order they were registered.
        /// </summary>
        public static readonly List<Type> registeredScreens = new List<Type>();

        public static void RegisterScreen<T>() where T : AscensionRunSetupScreenBase
        {
            registeredScreens.Add(typeof(T));
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AscensionScreenSort : Attribute
    {
        public enum Direction
        {
            PrefersEnd
        }

        /// <summary>
        /// The direction is ignored here, so screens open in registration order, while the API uses
        /// this attribute to decide where a screen goes among the run-setup screens.
        /// </summary>
        public AscensionScreenSort(Direction preferredDirection)
        {
        }
    }

    public abstract class AscensionRunSetupScreenBase
    {
        /// <summary>
        /// The cards on show, one for each CardInfo given to ShowCards, holding that same object.
        /// </summary>
        public List<PixelSelectableCard> cards = new List<PixelSelectableCard>();

        public abstract string headerText { get; }
        public virtual bool showCardDisplayer => false;
        public virtual bool showCardPanel => false;

        public abstract void InitializeScreen(GameObject partialScreen);

        public virtual void CardClicked(PixelSelectableCard card)
        {
        }

        public virtual void OnEnable()
        {
        }

        public virtual void LeftButtonClicked(MainInputInteractable button)
        {
        }

        public virtual void RightButtonClicked(MainInputInteractable button)
        {
        }

        public void ShowCards(List<CardInfo> cardsToShow)
        {
            cards = new List<PixelSelectableCard>();
            foreach (CardInfo info in cardsToShow)
            {
                PixelSelectableCard card = new PixelSelectableCard();
                card.SetInfo(info);
                cards.Add(card);
            }
        }
    }
}
