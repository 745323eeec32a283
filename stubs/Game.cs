// Stand-in for the game (DiskCardGame, GBC): cards, the card pool, the Part 1 side deck and the pixel cards
// that the run-setup screens show.
using System.Collections.Generic;

using DiskCardGame;

namespace DiskCardGame
{
    /// <summary>
    /// Empty here, unlike the game's Ability enum, which names the game's abilities; the only
    /// values seen in these runs are the numbers that GuidManager casts to it.
    /// </summary>
    public enum Ability
    {
    }

    public class CardInfo
    {
        public string name;
        public string displayedName;
        public int baseAttack;
        public int baseHealth;
        public bool terrain;
        public List<Ability> abilities = new List<Ability>();
        public byte[] portrait;
        public byte[] pixelPortrait;
        public Dictionary<string, string> extendedProperties = new Dictionary<string, string>();

        public CardInfo Clone()
        {
            CardInfo copy = (CardInfo)MemberwiseClone();
            copy.abilities = new List<Ability>(abilities);
            copy.extendedProperties = new Dictionary<string, string>(extendedProperties);
            return copy;
        }
    }

    public static class CardLoader
    {
        /// <summary>
        /// The game's card pool.
        /// </summary>
        public static List<CardInfo> allData = new List<CardInfo>() { new CardInfo() { name = "Squirrel", displayedName = "Squirrel", baseHealth = 1 } };

        public static CardInfo GetCardByName(string name)
        {
            return allData.Find(card => card.name == name).Clone();
        }
    }

    public class Part1CardDrawPiles
    {
        public virtual List<CardInfo> SideDeckData
        {
            get
            {
                List<CardInfo> ret = new List<CardInfo>();
                for (int i = 0; i < 10; i++)
                {
                    ret.Add(CardLoader.GetCardByName("Squirrel"));
                }
                return ret;
            }
        }
    }

    public class MainInputInteractable
    {
    }
}

namespace GBC
{
    public class PixelSelectableCard
    {
        public CardInfo Info { get; private set; }

        public void SetInfo(CardInfo info)
        {
            Info = info;
        }
    }
}
