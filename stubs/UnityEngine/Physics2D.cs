// Stand-in for the engine's 2D physics: gravity and forces move bodies and slider motors move their
// joints; there are no collisions.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        internal static void Step(List<Component> components)
        {
            float dt = Time.deltaTime;
            foreach (Component component in components)
            {
                if (component is Rigidbody2D body)
                {
                    body.velocity += (gravity * body.gravityScale + body.force * (1f / body.mass)) * dt;
                    body.transform.position += (Vector3)(body.velocity * dt);
                    body.force = new Vector2(0f, 0f);
                }
                if (component is SliderJoint2D slider && slider.enabled)
                {
                    // The motor drives the joint whenever it is enabled, unlike Unity, which needs
                    // useMotor set.
                    slider.jointTranslation += slider.motor.motorSpeed * dt;
                }
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1f;
        public float gravityScale = 1f;
        public Vector2 velocity;
        internal Vector2 force;

        public void AddForce(Vector2 force) => this.force += force;
    }

    public class Collider2D : Component
    {
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
    }

    public class Joint2D : Behaviour
    {
    }

    public class SliderJoint2D : Joint2D
    {
        public JointMotor2D motor;
        public float jointTranslation { get; internal set; }
    }

    public class HingeJoint2D : Joint2D
    {
        public JointMotor2D motor;
    }
}
