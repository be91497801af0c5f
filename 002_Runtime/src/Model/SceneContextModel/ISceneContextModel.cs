/*
 * Maps context types to scene names and back, and gives the initial context.
 */
using Runtime.Enums;

namespace Runtime.Model.SceneContextModel
{
 public interface ISceneContextModel
 {
  ContextType GetInitialContext();
  string GetSceneName(ContextType contextType);
  ContextType GetContextType(string sceneName);
 }
}
