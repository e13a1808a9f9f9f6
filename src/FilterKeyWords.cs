/*
 * Checks text for any of a set of banned words, ignoring case by upper-casing. Prepare stores
 * trimmed, upper-cased words and marks, in two 65535-bit tables, which characters can begin a word
 * and which occur anywhere. CheckBadWords uses these tables to skip start positions and cut
 * substring probes short before each list lookup.
 */
using System.Collections.Generic;
using System;
using System.Collections;

public class FilterKeyWords {
	static List<string> hash = new List<string>();
	static BitArray firstCharCheck = new BitArray(65535);
	static BitArray allCharCheck = new BitArray(65535);
	static int maxLength = 0;
	
	public static void Prepare(string[] badwords)
	{
		foreach (string word in badwords) {
			if (hash.Contains(word) || String.IsNullOrWhiteSpace(word)) continue;

			string newWord = word.Trim();
			newWord = newWord.ToUpper();
			hash.Add(newWord);

			maxLength = Math.Max(maxLength, newWord.Length);
			firstCharCheck[newWord[0]] = true;
			foreach (char chr in newWord) {
				allCharCheck[chr] = true;
			}
		}
	}
	
	public static bool CheckBadWords(string text)
	{
		text = text.ToUpper();
		for (int x = 0; x < text.Length; x++) {
			if (!firstCharCheck[text[x]]) {
				while (x < text.Length - 1 && !firstCharCheck[text[++x]]) {
				}
			}
			// Example: with maxLength 3, the probes at x have lengths 1 to 3 and stop at the first
			// character that no word contains.
			for (int len = 1; len <= Math.Min(maxLength, text.Length - x); len++) {
				if (!allCharCheck[text[x + len - 1]]) {
					break;
				}
				
				string word = text.Substring(x, len);
				if (hash.Contains(word)) {
					return true;
				}
			}
		}

		return false;
	}
}
