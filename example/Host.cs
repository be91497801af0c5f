/*
 * Runs the game without an editor. Boot resets the frame loop and starts the server, then
 * registers scenes and prefabs. After that it invokes the assembly's RuntimeInitializeOnLoadMethod
 * methods, some before and some after loading the Game scene. Each command line passed to Execute
 * is dispatched on its first word: stepping frames, setting input axes, clicking controls by name,
 * pressing or setting debug options, or printing the scene state. Click and PrintScreens search
 * the live objects on every call, so they see whatever the game has built so far, and Execute
 * returns false to end the caller's loop.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using MVC.Base.Runtime.Abstract.View;
using Runtime.Entity.Buildings;
using Runtime.Entity.Units;
using Runtime.Views.Managers.CameraManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Plays Unity's part for the game: runs the start methods, builds the first scene, registers the others, runs the
    /// frame loop and carries out the typed commands.
    /// </summary>
    public static class Host
    {
        /// <summary>Starts the game from nothing, as the player does.</summary>
        public static void Boot()
        {
            PlayerLoop.Reset();
            MLServer.Server.Start(5057);
            Scenes.Register();
            // The four load types that come before any scene run in one pass over the assembly.
            // Their methods run in the order reflection lists them, not in the order the types are
            // named here.
            RunStartMethods(RuntimeInitializeLoadType.SubsystemRegistration, RuntimeInitializeLoadType.AfterAssembliesLoaded,
                RuntimeInitializeLoadType.BeforeSplashScreen, RuntimeInitializeLoadType.BeforeSceneLoad);
            // Only Game is loaded here, and the AfterSceneLoad methods run after its builder has
            // created the GameContext root and the main camera.
            SceneManager.Load(Scenes.Game);
            RunStartMethods(RuntimeInitializeLoadType.AfterSceneLoad);
        }

        private static void RunStartMethods(params RuntimeInitializeLoadType[] loadTypes)
        {
            // Only static methods of the assembly that holds GameContext are searched. Each method
            // found is invoked with no arguments, so it must take none, and an exception from one
            // method stops the rest.
            var methods = typeof(Runtime.Context.GameContext).Assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Select(m => (method: m, attribute: m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()))
                .Where(m => m.attribute != null && loadTypes.Contains(m.attribute.loadType));
            foreach (var (method, _) in methods) method.Invoke(null, null);
        }

        /// <summary>Carries out one typed command; false when it is "quit".</summary>
        public static bool Execute(string line, TextWriter output)
        {
            // Splitting on spaces with empty entries dropped makes extra spaces harmless, and a
            // blank line does nothing but keeps the loop going.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            switch (words[0])
            {
                case "step":
                    // step with no count advances one frame, and a count that is not an integer
                    // makes int.Parse throw.
                    PlayerLoop.Step(words.Length > 1 ? int.Parse(words[1]) : 1);
                    // Time is printed with two decimals in the invariant culture, so 1.5 seconds
                    // prints as 1.50 s.
                    output.WriteLine($"frame {Time.frameCount}, {Time.time.ToString("0.00", CultureInfo.InvariantCulture)} s");
                    return true;
                case "axis":
                    // Both numbers are required and read in the invariant culture, so 0.5 must use
                    // a dot. Fewer than two numbers throws an index error.
                    Input.SetAxis("Horizontal", float.Parse(words[1], CultureInfo.InvariantCulture));
                    Input.SetAxis("Vertical", float.Parse(words[2], CultureInfo.InvariantCulture));
                    return true;
                case "click":
                    // The words after click are joined back with single spaces, so a control name
                    // that contains spaces can still be matched.
                    Click(string.Join(" ", words.Skip(1)), output);
                    return true;
                case "screen":
                    PrintScreens(output);
                    return true;
                case "press":
                case "set":
                    // press runs a method and set writes a property. The result follows
                    // PlayerLoop.IsQuitting, so an option that quits the game also ends the
                    // command loop.
                    Option(words[0] == "set", words[1], words.Length > 2 ? words[2] : null, output);
                    return !PlayerLoop.IsQuitting;
                case "quit":
                    return false;
                default:
                    // Any unknown first word prints the command list and keeps the loop running.
                    output.WriteLine("commands: step N | axis X Y | click NAME | press OPTION | set OPTION VALUE | screen | quit");
                    return true;
            }
        }

        public static void Quit() => PlayerLoop.Quit();

        private static void Click(string name, TextWriter output)
        {
            // A toggle pressed turns over.
            var toggle = UnityEngine.Object.FindObjectsOfType<Toggle>().FirstOrDefault(t => t.name == name && t.interactable);
            // A toggle wins over a button of the same name. Only interactable controls are
            // considered, and the first match found is used.
            if (toggle != null)
            {
                toggle.isOn = !toggle.isOn;
                return;
            }

            var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name && b.interactable);
            if (button == null)
            {
                output.WriteLine("no button named " + name);
                return;
            }

            button.onClick.Invoke();
        }

        /// <summary>Presses a debug-panel option of a registered container, or sets its value, as the panel's button or
        /// field does.</summary>
        private static void Option(bool set, string name, string value, TextWriter output)
        {
            // For set, the first container with a writable property of that name is picked; for
            // press, the first with a parameterless method of that name.
            var container = SRDebug.Instance.OptionContainers.FirstOrDefault(c => set ? c.GetType().GetProperty(name)?.CanWrite == true
                : c.GetType().GetMethod(name, Type.EmptyTypes) != null);
            if (container == null)
            {
                output.WriteLine("no option named " + name);
                return;
            }

            var property = container.GetType().GetProperty(name);
            // The typed text is converted to the property's type in the invariant culture, so a
            // value of 1.5 becomes the float 1.5 for a float property.
            if (set) property.SetValue(container, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture));
            else container.GetType().GetMethod(name, Type.EmptyTypes).Invoke(container, null);
        }

        /// <summary>Prints each active screen with the texts and values of its controls.</summary>
        private static void PrintScreens(TextWriter output)
        {
            // The consent panel shows as a screen.
            var screens = UnityEngine.Object.FindObjectsOfType<MVCScreenView>().Cast<MonoBehaviour>().Concat(UnityEngine.Object.FindObjectsOfType<DataPermissionPanel>()).ToArray();
            // Each loaded scene is listed with its root context components, minus the Root suffix,
            // so the Game scene prints as Game [GameContext].
            output.WriteLine("scenes: " + string.Join(", ", Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i))
                .Select(scene => scene.name + string.Concat(scene.GetRootGameObjects()
                    .SelectMany(root => root.GetComponents<MonoBehaviour>()).Where(c => c.GetType().Name.EndsWith("ContextRoot"))
                    .Select(c => $" [{c.GetType().Name.Replace("Root", "")}]")))));
            // Headquarters buildings show their level and each non-empty world-space text as
            // name=text. Other buildings show only their name and position.
            output.WriteLine("buildings: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<BaseHqBuildingMono>().Select(b => $"{b.name} (level {b.hqBuildingVo?.HqLevel}) at {b.transform.position}" +
                    string.Concat(b.GetComponentsInChildren<TMPro.TextMeshPro>().Where(t => t.text != "").Select(t => $" {t.name}={t.text}")))
                .Concat(UnityEngine.Object.FindObjectsOfType<Runtime.Entity.Buildings.Special.BaseBuildingMono>().Select(b => $"{b.name} at {b.transform.position}"))));
            // A unit shows the weapon it holds.
            output.WriteLine("units: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<BaseUnitMono>()
                .Select(u => $"{u.name} (team {u.unitVo?.team}{(u is CombatUnit { weaponController: { currentSelectedWeapon: { } weapon } } ? ", " + weapon.weaponVo.weaponType : "")}) at {u.transform.position}")));
            // The camera manager's virtual cameras: the live one (the highest priority), then the others that follow something.
            var cameras = UnityEngine.Object.FindObjectOfType<CameraManagerView>()?.cameraMap.Select(map => map.virtualCamera)
                .OrderByDescending(camera => camera.Priority).ToList();
            // cameras is null when there is no camera manager, and the null-conditional count then
            // compares false, so nothing is printed. Equal priorities keep the map's order because
            // the sort is stable.
            if (cameras?.Count > 0)
                output.WriteLine($"cameras: {cameras[0].name} live, follows {(cameras[0].Follow ? cameras[0].Follow.name : "nothing")}" + string.Concat(
                    cameras.Skip(1).Where(camera => camera.Follow).Select(camera => $"; {camera.name} follows {camera.Follow.name}")));
            output.WriteLine(screens.Length == 0 ? "no active screens" : $"{screens.Length} active screens");
            foreach (var screen in screens)
            {
                output.WriteLine("screen " + screen.name);
                // Every component on the screen's own object and on all its descendants is
                // examined.
                foreach (var go in screen.GetComponentsInChildren<Transform>().Select(t => t.gameObject))
                foreach (var component in go.GetComponents<Component>())
                {
                    // Of the five properties listed, a component reports those it has only if it
                    // lives in UnityEngine.UI or TMPro, or is a CanvasGroup faded below full
                    // alpha. An opaque CanvasGroup prints nothing, while one at 0 prints alpha=0.
                    var values = new[] { "text", "value", "fillAmount", "isOn", "alpha" }
                        .Select(p => component.GetType().GetProperty(p, BindingFlags.Instance | BindingFlags.Public))
                        .Where(p => p != null && (component.GetType().Namespace is "UnityEngine.UI" or "TMPro" || component is CanvasGroup { alpha: < 1f }))
                        .Select(p => $"{p.Name}={p.GetValue(component)}").ToArray();
                    // Objects with no values to report are left out of the listing.
                    if (values.Length > 0) output.WriteLine($"  {go.name}: {string.Join(" ", values)}");
                }
            }
        }
    }
}
