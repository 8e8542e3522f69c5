namespace CommonUI.Controls
{
  /// <summary>
  /// Describes what the html flag is for the task.
  /// </summary>
  public enum HTMLFlag
  {
    /// <summary>
    /// The text format html flag.
    /// </summary>
    TextFormat = 0,

    /// <summary>
    /// The element html flag.
    /// </summary>
    Element,

    /// <summary>
    /// The dynamic html flag.
    /// </summary>
    Dynamic,

    /// <summary>
    /// The table html flag.
    /// </summary>
    Table,

    /// <summary>
    /// The controls html flag.
    /// </summary>
    Controls,

    /// <summary>
    /// The search html flag.
    /// </summary>
    Search,

    /// <summary>
    /// The xml html flag.
    /// </summary>
    Xml,

    /// <summary>
    /// The region html flag.
    /// </summary>
    Region,

    /// <summary>
    /// The variable html flags.
    /// The element we wish to retrieve, whatever it might be.
    /// </summary>
    Variable,

    /// <summary>
    /// Invalid value.
    /// </summary>
    None
  }
}
