/*
 * Maps Platform values to preprocessor define-symbol names through one static table, falling back
 * for values the table lacks.
 */
using System.Collections.Generic;

namespace NorvoRa {
    public static class PlatformExtensions {
        /// <summary>
        /// Built once and only read afterwards; a Platform value without an entry here resolves to
        /// the Unknown mapping.
        /// </summary>
        static readonly Dictionary<Platform, string> DefineSymbolMap = new Dictionary<Platform, string>
        {
            {Platform.Unknown, string.Empty},
            {Platform.iOS, "TELVELIX_IOS"},
            {Platform.GooglePlay, "TELVELIX_GOOGLE_PLAY"},
            {Platform.Kindle, "TELVELIX_KINDLE"},
            {Platform.KindleFreeTime, "TELVELIX_KINDLE_FREE_TIME"},
            {Platform.WindowsStore, "TELVELIX_WINDOWS_STORE"},
            {Platform.WindowsPhone, "TELVELIX_WINDOWS_PHONE"},
            {Platform.AmazonTeal, "TELVELIX_AMAZON_TEAL"},
            {Platform.SmartEducation, "TELVELIX_SMART_EDUCATION"},
            {Platform.Leapfrog, "TELVELIX_LEAPFROG"},
            {Platform.Putao, "TELVELIX_PUTAO"},
            {Platform.Thales, "TELVELIX_THALES"},
            {Platform.Bemobi, "TELVELIX_BEMOBI"}
        };

        /** Returns the Define Symbol, e.g. “TELVELIX_IOS”, for the given platform. */
        public static string ToDefineSymbol(this Platform platform)
        {
            // A value missing from the map, such as an integer cast to Platform, gets the Unknown
            // entry instead of a KeyNotFoundException.
            return DefineSymbolMap.ContainsKey(platform) ? DefineSymbolMap[platform] : DefineSymbolMap[Platform.Unknown];
        }
    }
}
