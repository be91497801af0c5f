/*
 * Contract for models that save, load and clear persisted state and report whether progress
 * exists.
 */
namespace Runtime.Model
{
 public interface ISaveLoad
 {
  bool HasSavedProgress { get; }
  void Save();
  void Load();

  void Clear();
 }
}
