/*
 * A Statistic carries client information whose settings part starts out null. Enrich returns
 * nothing, so an IStatisticEnricher can only set that part on the statistic it is given.
 * SettingsInformation stays settable, while the flags inside it are init-only.
 */
namespace DeepL.Models.Statistics;

public interface IStatisticEnricher {
    void Enrich( Statistic statistic );
}

public sealed record Statistic {
    public ClientInformation ClientInformation { get; } = new();
}

public sealed record ClientInformation {
    public SettingsInformation? SettingsInformation { get; set; }
}

public sealed record SettingsInformation {
    public bool UseDefaultShortcut  { get; init; }
    public bool ShortcutDeactivated { get; init; }
    public bool UseProxy            { get; init; }
    public bool UseQuicky           { get; init; }
    public bool UseCaptureScreen    { get; init; }
}
