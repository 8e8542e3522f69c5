namespace TORRILOR.Model.ORM
{
  /// <summary>
  /// How an ORM object reacts to being deleted.
  /// </summary>
  public enum ORMDeleteMode
  {
    Delete,       // delete children and remove from parent
    ClearOnly,    // just clear the object, but keep it around (for Pre-Start Bonus or similar)
  }
}
