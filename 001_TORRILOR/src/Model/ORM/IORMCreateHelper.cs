namespace TORRILOR.Model.ORM
{
  // typically used from generated code for CreateChild
  public interface IORMCreateHelper<T>
  {
    /// <summary>
    /// Builds an empty T that the ORM then initialises.
    /// </summary>
    T Create();
  }
}
