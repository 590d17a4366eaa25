namespace NorvoRa {
    /// <summary>
    /// The stores and devices the game is built for.
    /// </summary>
    public enum Platform {
        Unknown,
        iOS,
        GooglePlay,
        Kindle,
        KindleFreeTime,
        WindowsStore,
        WindowsPhone,
        AmazonTeal,
        SmartEducation,
        Leapfrog,
        Putao,
        Thales,
        Bemobi
    }
}
