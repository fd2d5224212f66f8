// A plain stand-in for the engine: the player's loop over the build list, and SceneManager. The
// host fills BuildList and Build, calls Launch, then Frame once per 0.02 s frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Player
    {
        public static string[] BuildList;
        public static Action<string> Build;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static bool Quit;
        internal static readonly List<GameObject> Doomed = new List<GameObject>();
        internal static float Clock;
        internal static int Active, Next;
        static List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();

        public static void Launch()
        {
            Quit = false;
            Time.timeScale = 1;
            Next = 0;
            Load();
        }

        /// <summary>
        /// Exactly one FixedUpdate and physics step runs per frame, each as long as deltaTime.
        /// Unity may run zero or several fixed steps in a frame, and it also sends LateUpdate,
        /// which this loop never does.
        /// </summary>
        public static void Frame()
        {
            if (Next >= 0)
            {
                Load();
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            if (Time.timeScale > 0)
            {
                foreach (MonoBehaviour behaviour in Behaviours())
                {
                    behaviour.Send("FixedUpdate");
                }
                Physics.Step();
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                behaviour.Send("Update");
            }
            Clock += Time.deltaTime;
            ResumeAll(false);
            ResumeAll(true);
            foreach (GameObject obj in Doomed)
            {
                Remove(obj);
            }
            Doomed.Clear();
        }

        // Runs a coroutine to its next yield, and keeps it while its behaviour's object is alive.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.gameObject.activeInHierarchy && Objects.Contains(owner.gameObject) && routine.MoveNext())
            {
                routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
            }
        }

        static void ResumeAll(bool endOfFrame)
        {
            var due = routines.Where(r => (r.Value.Current is WaitForEndOfFrame) == endOfFrame).ToList();
            routines = routines.Except(due).ToList();
            foreach (var routine in due)
            {
                Resume(routine.Key, routine.Value);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Behaviours()).ToList();
        }

        static void Load()
        {
            Objects.Clear();
            Doomed.Clear();
            routines.Clear();
            Physics.Touching.Clear();
            Active = Next;
            Next = -1;
            Build(BuildList[Active]);
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                behaviour.Send("Awake");
            }
        }

        static void Remove(GameObject obj)
        {
            foreach (Transform child in obj.transform)
            {
                Remove(child.gameObject);
            }
            obj.transform.parent = null;
            Objects.Remove(obj);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Player.Next = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            // An unknown name makes the index -1, so no scene loads and nothing is reported, where
            // Unity logs an error.
            Player.Next = Array.IndexOf(Player.BuildList, sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Player.BuildList[Player.Active] };
        }
    }
}
