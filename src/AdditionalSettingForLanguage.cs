/*
 * Serializable record pairing a language with a font size and font file.
 */
using UnityEngine;

[System.Serializable]
public class AdditionalSettingForLanguage
{
    public Languages Language;
    public int FontSize;
    public Font FontFile;
}
