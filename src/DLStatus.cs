/// <summary>
/// Four progress states: not started, in progress, done, or error.
/// </summary>
enum DLStatus {
    NotStarted,
    InProgress,
    Done,
    Error
}
