// Stand-in for UnityEngine.Object (the Unity engine can't run here): names, cloning, destruction,
// scene survival and lookup, with the members the game's scripts call.
namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// As in Unity, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return destroyed ? "null" : name + " (" + GetType().FullName + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject copy = (original as GameObject).Clone(null);
            copy.name = original.name + "(Clone)";
            Host.Activate(copy);
            return copy as T;
        }

        /// <summary>
        /// Takes effect at the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Host.Destroy(obj, 0f);
        }

        /// <summary>
        /// Takes effect at the end of the frame in which t seconds of game time have passed.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            Host.Destroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? (target as Component).gameObject;
            gameObject.transform.root.gameObject.keptOnLoad = true;
        }

        /// <summary>
        /// The first live component of type T on an object active in the hierarchy, or null.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject gameObject in Host.objects)
            {
                if (gameObject.activeInHierarchy)
                {
                    T found = gameObject.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }
    }
}
