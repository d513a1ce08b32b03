// Stand-in for the Unity engine: sprites, the camera and the animator. Nothing is drawn; the host
// reads what would be.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A picture asset; here only its name.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
        public bool flipX, flipY;
    }

    /// <summary>
    /// Plays no animation: the scripts only set its parameters.
    /// </summary>
    public class Animator : Component
    {
        public void SetBool(string name, bool value)
        {
        }
    }

    public class Camera : Component
    {
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        /// <summary>
        /// The stand-in's screen maps 1:1 onto world x and y.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
