// Stand-in for the Unity engine's Collider and Collision: what the host hands to OnTrigger* and OnCollision* messages.
namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        // The other object in the contact.
        public GameObject gameObject { get; private set; }
    }
}
