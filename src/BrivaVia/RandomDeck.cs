/*
 * Draws card indices 0..DeckSize-1 at random without repeats until the deck is empty. A bool per
 * card marks whether it is still in the deck, and AvailableCards counts those marks. Shuffle
 * refills every card. Next picks the k-th remaining card and removes it. When empty, Next either
 * reshuffles and draws again or returns -1, depending on AutoReshuffle.
 */
using UnityEngine;

namespace BrivaVia
{
	public class RandomDeck
    {

        int deckSize = 0;
        public int DeckSize
        {
            get
            {
                return deckSize;
            }
            private set
            {
                deckSize = value;
            }
        }

        bool autoReshuffle = false;
        public bool AutoReshuffle
        {
            get
            {
                return autoReshuffle;
            }
            private set
            {
                autoReshuffle = value;
            }
        }

        int availableCards = 0;
        public int AvailableCards
        {
            get
            {
                return availableCards;
            }
            private set
            {
                availableCards = value;
            }
        }

        /// <summary>
        /// deck[i] is true while card i has not been drawn since the last Shuffle. The number of
        /// true entries matches availableCards.
        /// </summary>
        bool[] deck;

        /// <summary>
        /// The constructor is private, so this is the only way to build a deck. Sizes of 0 or less
        /// are rejected with an error log and a null return.
        /// </summary>
        public static RandomDeck FromDeckSize(int size, bool autoReshuffle)
        {
            if (size <= 0)
            {
                Debug.LogError("Deck size must be at least 1");
                return null;
            }

            RandomDeck deck = new RandomDeck(size, autoReshuffle);

            return deck;
        }

        private RandomDeck(int size, bool autoReshuffle)
        {
            DeckSize = size;
            this.AutoReshuffle = autoReshuffle;

            // The deck starts full, so Next can be called at once.
            Shuffle();
        }

        public void Shuffle()
        {
            // The existing array is reused unless the size no longer matches, and every slot is
            // then reset to available.
            if (deck == null || deck.Length != DeckSize)
            {
                deck = new bool[DeckSize];
            }

            for (int i = 0; i < deck.Length; i++)
            {
                deck[i] = true;
            }

            AvailableCards = DeckSize;
        }

        /// <summary>
        /// Returns the drawn card index, or -1 when the deck is empty and AutoReshuffle is off.
        /// </summary>
        public int Next()
        {
            if (AvailableCards <= 0)
            {
                if (AutoReshuffle)
                {
                    Shuffle();
                    // The recursion goes only one level deep: Shuffle restores DeckSize cards,
                    // which is at least 1, so the second call draws normally.
                    return Next();
                }
                else
                {
                    return -1;
                }
            }

            // The integer Random.Range excludes its maximum, so this picks a position
            // 0..AvailableCards-1 among the remaining cards. For example, with cards 0, 2 and 4
            // left and a pick of 1, the loop skips card 0 and takes card 2.
            int randomCardIndex = Random.Range(0, AvailableCards);
            AvailableCards--;

            for (int i = 0; i < deck.Length; i++)
            {
                if (deck[i])
                {
                    if (randomCardIndex <= 0)
                    {
                        deck[i] = false;
                        return i;
                    }
                    else
                    {
                        randomCardIndex--;
                    }
                }
            }

            // Reached only if fewer cards are marked available than AvailableCards claims.
            Debug.LogError("Deck corrupted");
            return -1;
        }

        /// <summary>
        /// Logs one line per draw. Without AutoReshuffle, draws beyond the deck size log -1.
        /// </summary>
        public static void TestDeck(RandomDeck deck, int draws)
        {
            Debug.Log("Deck size: " + deck.DeckSize);

            for (int i = 0; i < draws; i++)
            {
                Debug.Log("Draw_"+i+" -> "+deck.Next());
            }
        }
	}
}
