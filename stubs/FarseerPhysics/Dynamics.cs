// Stand-in for the Farseer Physics 3.3 world, bodies and fixtures (FarseerPhysics.Dynamics): the members
// that the game calls. Plain: Step simulates nothing, so bodies stay where they are put; the point tests
// are real geometry on each body's position and rotation.
using System.Collections.Generic;
using System.Linq;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics.Contacts
{
    public class Contact
    {
    }
}

namespace FarseerPhysics.Dynamics
{
    public enum BodyType
    {
        Static,
        Kinematic,
        Dynamic
    }

    public delegate bool OnCollisionEventHandler(Fixture fixtureA, Fixture fixtureB, Contact contact);

    public class World
    {
        List<Body> FBodies = new List<Body>();

        public Vector2 Gravity { get; set; }
        public bool Enabled { get; set; }

        public World(Vector2 gravity)
        {
            Gravity = gravity;
            Enabled = true;
        }

        /// <summary>
        /// A copy, so that RemoveBody is safe while a foreach walks it.
        /// </summary>
        public List<Body> BodyList
        {
            get { return new List<Body>(FBodies); }
        }

        internal void AddBody(Body body)
        {
            FBodies.Add(body);
        }

        public void RemoveBody(Body body)
        {
            while (body.JointList != null)
                RemoveJoint(body.JointList.Joint);
            FBodies.Remove(body);
        }

        public void AddJoint(Joint joint)
        {
            joint.EdgeA = Link(joint, joint.BodyA, joint.BodyB);
            joint.EdgeB = Link(joint, joint.BodyB, joint.BodyA);
        }

        static JointEdge Link(Joint joint, Body body, Body other)
        {
            JointEdge edge = new JointEdge { Joint = joint, Other = other, Next = body.JointList };
            if (body.JointList != null)
                body.JointList.Prev = edge;
            body.JointList = edge;
            return edge;
        }

        public void RemoveJoint(Joint joint)
        {
            Unlink(joint.BodyA, joint.EdgeA);
            Unlink(joint.BodyB, joint.EdgeB);
        }

        static void Unlink(Body body, JointEdge edge)
        {
            if (edge.Prev != null)
                edge.Prev.Next = edge.Next;
            if (edge.Next != null)
                edge.Next.Prev = edge.Prev;
            if (body.JointList == edge)
                body.JointList = edge.Next;
        }

        /// <summary>
        /// The first fixture of an enabled body that holds the point, or null.
        /// </summary>
        public Fixture TestPoint(Vector2 point)
        {
            return TestPointAll(point).FirstOrDefault();
        }

        public List<Fixture> TestPointAll(Vector2 point)
        {
            return FBodies.Where(b => b.Enabled).SelectMany(b => b.FixtureList).Where(f => f.TestPoint(point)).ToList();
        }

        /// <summary>
        /// Simulates nothing: the bodies keep their positions.
        /// </summary>
        public void Step(float dt)
        {
        }
    }

    public class Body
    {
        internal List<Fixture> FixtureList = new List<Fixture>();

        public Vector2 Position { get; set; }
        public float Rotation { get; set; }
        public Vector2 LinearVelocity { get; set; }
        public bool Awake { get; set; }
        public bool Enabled { get; set; }
        public BodyType BodyType { get; set; }
        public float Restitution { get; set; }
        public float Friction { get; set; }
        public bool IsBullet { get; set; }
        public object UserData { get; set; }
        /// <summary>
        /// The sprite that owns the body.
        /// </summary>
        public object ContainerSprite { get; set; }
        public JointEdge JointList { get; internal set; }

        /// <summary>
        /// Raised by the simulation, which this stand-in does not run.
        /// </summary>
        public event OnCollisionEventHandler OnCollision;

        public Body(World world)
        {
            Awake = true;
            Enabled = true;
            world.AddBody(this);
        }

        public Fixture CreateFixture(Shape shape)
        {
            Fixture fixture = new Fixture(this, shape);
            FixtureList.Add(fixture);
            return fixture;
        }

        /// <summary>
        /// Nothing moves without the simulation, so the impulse changes nothing.
        /// </summary>
        public void ApplyLinearImpulse(Vector2 impulse)
        {
        }
    }

    public class Fixture
    {
        public Body Body { get; private set; }
        public Shape Shape { get; private set; }

        internal Fixture(Body body, Shape shape)
        {
            Body = body;
            Shape = shape;
        }

        /// <summary>
        /// The world point, taken into the body's frame, lies in the shape.
        /// </summary>
        internal bool TestPoint(Vector2 point)
        {
            Vector2 local = Vector2.Transform(point - Body.Position, Matrix.CreateRotationZ(-Body.Rotation));
            return Shape.TestPoint(local);
        }
    }
}

namespace FarseerPhysics.Dynamics.Joints
{
    public class JointEdge
    {
        public Joint Joint { get; internal set; }
        public Body Other { get; internal set; }
        public JointEdge Next { get; internal set; }
        public JointEdge Prev { get; internal set; }
    }

    public abstract class Joint
    {
        internal JointEdge EdgeA;
        internal JointEdge EdgeB;

        public Body BodyA { get; private set; }
        public Body BodyB { get; private set; }

        protected Joint(Body bodyA, Body bodyB)
        {
            BodyA = bodyA;
            BodyB = bodyB;
        }
    }

    public class LineJoint : Joint
    {
        public Vector2 Anchor { get; private set; }
        public Vector2 Axis { get; private set; }
        public bool MotorEnabled { get; set; }
        public float MotorSpeed { get; set; }
        public float MaxMotorTorque { get; set; }
        public float Frequency { get; set; }
        public float DampingRatio { get; set; }

        public LineJoint(Body bodyA, Body bodyB, Vector2 anchor, Vector2 axis) : base(bodyA, bodyB)
        {
            Anchor = anchor;
            Axis = axis;
        }
    }
}
