namespace DeepL.Models.OptionsHandling;

/// <summary>
/// Told by the options repository when a migration of the settings file changed the user's settings.
/// </summary>
public interface IMigrationEventsReporting {
    void ReportMigrationEvent( OptionMigrationEvent migrationEvent );
}

public enum OptionMigrationReason {
    ResetInvalidShortcut,
}

public sealed class OptionMigrationEvent {
    public OptionMigrationEvent( OptionMigrationReason optionMigrationReason ) {
        OptionMigrationReason = optionMigrationReason;
    }

    public OptionMigrationReason OptionMigrationReason { get; }
}
