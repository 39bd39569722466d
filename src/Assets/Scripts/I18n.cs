/*
 * Translates English interface strings into Spanish or Catalan, chosen by the device's system
 * language. The static constructor fills one dictionary per language, keyed by the exact English
 * text. T then looks the text up in the matching dictionary on every call. For any other language,
 * or for a key that has no entry, T returns the English text unchanged, so callers always get
 * something to display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class I18n
{
    /// <summary>
    /// Setup all the available language dictionaries.
    /// </summary>
    static I18n()
    {
        // Keys must match the callers' English strings character for character; for example,
        // GameOver asks for "Meters" and "Record". A key repeated in this initializer would make
        // Add throw, and the whole class would then fail to initialize.
        var Spanish = new Dictionary<string, string>()
        {
            {"Aliens act like springs", "Los alienigenas se comportan como los muelles"},
            {"Back", "Volver"},
            {"Boosts", "Potenciadores"},
            {"Bottles give you more oxygen", "Las botellas te dan mas oxigeno"},
            {"Coins count twice", "Las monedas cuentan el doble"},
            {"Enemy slowdown", "Los enemigos son mas lentos"},
            {"Meters", "Metros"},
            {"More coins appear", "Aparecen mas monedas"},
            {"More games", "Mas juegos"},
            {"Play", "Jugar"},
            {"Pick up the bottles before you run out of oxygen", "Coge las botellas antes de que se termine el oxigeno"},
            {"Protection against five enemies", "Proteccion contra cinco enemigos"},
            {"Rate", "Puntua"},
            {"Ranking", "Ranking"},
            {"Record", "Record"},
            {"Tap the screen to jump", "Toca la pantalla para saltar"},
            {"Tilt the device to move while jumping", "Mueve el dispositivo para desplazarte mientras saltas"},
            {"You don't have enough coins", "No tienes suficientes monedas"},
            {"Danger: low oxygen!", "¡Oxigeno bajo!"}
        };
        // Assigned only once, here, and only read afterwards by T.
        spanishTranslations = Spanish;

        // Built with the same English keys as the Spanish dictionary, so each string is covered in
        // both languages.
        var Catalan = new Dictionary<string, string>() 
        {
            {"Aliens act like springs", "Els enemics es comporten com a molles"},
            {"Back", "Tornar"},
            {"Boosts", "Potenciadors"},
            {"Bottles give you more oxygen", "Les ampolles et donen mes oxigen"},
            {"Coins count twice", "Les monedes compten el doble"},
            {"Enemy slowdown", "Els enemics son mes lents"},
            {"Meters", "Metres"},
            {"More coins appear", "Apareixen mes monedes"},
            {"More games", "Mes jocs"},
            {"Play", "Jugar"},
            {"Pick up the bottles before you run out of oxygen", "Agafa les ampolles abans de que s'acabi l'oxigen"},
            {"Protection against five enemies", "Proteccio contra cinc enemics"},
            {"Rate", "Puntua"},
            {"Ranking", "Ranking"},
            {"Record", "Record"},
            {"Tap the screen to jump", "Toca la pantalla per saltar"},
            {"Tilt the device to move while jumping", "Inclina el dispositiu per moure't mentre saltes"},
            {"You don't have enough coins", "No tens suficients monedes"},
            {"Danger: low oxygen!", "Oxigen baix!"}

        };
        catalanTranslations = Catalan;
    }

    /// <summary>
    /// Gets the translation for a given text depending on the available language.
    /// </summary>
    /// <param name="text">
    /// The english text to translate.
    /// </param>
    /// <returns>
    /// The translated string in the device's language.
    /// </returns>
    public static string T(string text)
    {
        // A missing key makes the indexer throw KeyNotFoundException, which is silently caught
        // here. For example, "Springs boost you further" is not a key in either dictionary, so T
        // returns it untranslated. A null text also throws inside the lookup and is caught.
        try
        {
            // Read on every call rather than cached, so each lookup follows the current system
            // language.
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Spanish:
                    return spanishTranslations[text];
                case SystemLanguage.Catalan:
                    return catalanTranslations[text];
            }
        } catch(Exception) {}

        // Reached for English and every language without a case, or after a failed lookup.
        return text;
    }

    /// <summary>
    /// Each language to translate has its own dictionary that the function T uses.
    /// The english string is used as key and the language string as value.
    /// </summary>
    static IDictionary<string, string> spanishTranslations;
    static IDictionary<string, string> catalanTranslations;
    static IDictionary<string, string> frenchTranslations;
    static IDictionary<string, string> germanTranslations;
    static IDictionary<string, string> italianTranslations;
    static IDictionary<string, string> chineseTranslations;
    static IDictionary<string, string> japaneseTranslations;
    static IDictionary<string, string> portugueseTranslations;
    static IDictionary<string, string> russianTranslations;
}
