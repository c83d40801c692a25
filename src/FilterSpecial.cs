/*
 * Loads a word list from a text resource and reports whether a string contains any listed word,
 * comparing both in lower case.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敏感词过滤：昵称里不能包含词库(Resources/Txt/FilterWord，一行一个词)中的词
/// </summary>
public class FilterSpecial
{
    private static List<string> words = new List<string>();//敏感词库

    /// <summary>
    /// 读取敏感词库
    /// </summary>
    public static void LoadWord()
    {
        words = new List<string>();
        TextAsset text = Resources.Load<TextAsset>("Txt/FilterWord");
        // Trimming also removes a trailing '\r' from Windows line endings. Blank lines are skipped
        // because an empty word would match every string.
        foreach (string line in text.text.Split('\n'))
        {
            string word = line.Trim();
            if (word.Length > 0)
            {
                words.Add(word.ToLower());
            }
        }
    }

    /// <summary>
    /// 是否包含敏感词(不分大小写)
    /// </summary>
    public static bool FindWord(string str)
    {
        str = str.ToLower();
        // Until LoadWord runs the list is empty, so every string passes.
        foreach (string word in words)
        {
            if (str.Contains(word))
            {
                return true;
            }
        }
        return false;
    }
}
