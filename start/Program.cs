// The start: does the host's part that the mod loader and the game's run setup play, so the plug-in runs
// outside the game. Each argument is an action on the Set Lands screen: a number clicks the card at that
// place on the page, "left" and "right" press the arrows.
using System;
using System.Collections.Generic;

using DiskCardGame;
using InscryptionAPI.Ascension;
using ModTemplate;
using UnityEngine;

namespace Start
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            new GameObject().AddComponent<Plugin>();
            foreach (Type screenType in AscensionScreenManager.registeredScreens)
            {
                AscensionRunSetupScreenBase screen = (AscensionRunSetupScreenBase)Activator.CreateInstance(screenType);
                screen.InitializeScreen(new GameObject());
                screen.OnEnable();
                Console.WriteLine(screen.headerText);
                Console.WriteLine(DisplayNames(screen.cards.ConvertAll(card => card.Info)));
                foreach (string action in args)
                {
                    if (action == "left")
                    {
                        screen.LeftButtonClicked(null);
                    }
                    else if (action == "right")
                    {
                        screen.RightButtonClicked(null);
                    }
                    else if (int.TryParse(action, out int place))
                    {
                        screen.CardClicked(place >= 0 && place < screen.cards.Count ? screen.cards[place] : null);
                    }
                    else
                    {
                        Console.WriteLine($"Unknown action {action}: give a number, left or right.");
                        continue;
                    }
                    Console.WriteLine($"{action}: " + DisplayNames(screen.cards.ConvertAll(card => card.Info)));
                }
            }
            Console.WriteLine("Side deck: " + DisplayNames(new Part1CardDrawPiles().SideDeckData));
        }

        private static string DisplayNames(List<CardInfo> cards)
        {
            return string.Join(", ", cards.ConvertAll(card => card.displayedName));
        }
    }
}
