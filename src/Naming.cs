using System;

namespace LivingWorldDX
{
    /// <summary>
    /// Makes the kana names of plates, castles and towers.
    /// </summary>
    static class Naming
    {
        /// <summary>
        /// The kana table in rows of five, one row per consonant and one column per vowel (あいうえお).
        /// </summary>
        const string KANA = "あいうえおかきくけこさしすせそたちつてとなにぬねのはひふへほまみむめもらりるれろがぎぐげござじずぜぞ";

        internal static string Run(int length, Random random, int vowels = 5)
        {
            var name = new char[length];
            for (int i = 0; i < length; i++)
            {
                // Only the first vowels columns are drawn, so 3 gives names of あ, い and う sounds.
                name[i] = KANA[random.Next(KANA.Length / 5) * 5 + random.Next(vowels)];
            }
            return new string(name);
        }
    }
}
