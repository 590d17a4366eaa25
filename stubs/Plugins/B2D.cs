// Replacement for the native Box2D plugin's C# binding (NativeBox2D.B2D): a plain stand-in, not a solver.
// One world (handle 1) of bodies with triangle fixtures. Gravity and mouse joints move the bodies. Each step
// the overlaps between fixtures of different bodies that begin or end are told to the B2DCollisionListener
// components on the bodies' GameObjects; then static bodies push moving ones out (the least collision
// response: no solver, friction or turning, and moving bodies pass through each other).
// Handles are ids into the tables below (1 is the first entry, 0 is none), never pointers.
using UnityEngine;
using System;
using System.Collections.Generic;

namespace NativeBox2D
{
	public static class B2D
	{
		class Body
		{
			public B2DBody owner;
			public Vector2 position, velocity, min, max;
			public float angle, angularVelocity, massSum, gravityScale = 1f;
			public bool isStatic, awake = true, active = true;
			public int firstFixture;
		}

		class Fixture
		{
			public int body, next, index, category = 1, mask = 0xFFFF, group;
			public bool sensor;
			public Vector2[] local = new Vector2[3], world = new Vector2[3];
			public Vector2 min, max;
			// Edge k (local[k] to the next) lies inside the body when another of its triangles shares it.
			public bool[] inner = new bool[3];
		}

		class Joint
		{
			public int body;
			public Vector2 target, impulse;
			public float maxForce, frequencyHz, dampingRatio;
		}

		internal static readonly IntPtr World = new IntPtr(1);
		static readonly List<Body> bodies = new List<Body>();
		static readonly List<Fixture> fixtureTable = new List<Fixture>();
		static readonly List<Joint> joints = new List<Joint>();
		// Touching fixture pairs: (lower body's fixture id << 32) | other fixture id.
		static HashSet<long> touching = new HashSet<long>();

		static IntPtr Add<T>(List<T> table, T entry) { table.Add(entry); return new IntPtr(table.Count); }
		static Body B(IntPtr body) { return bodies[(int)body - 1]; }
		static Fixture F(int fixture) { return fixtureTable[fixture - 1]; }
		static float Cross(Vector2 a, Vector2 b) { return a.x * b.y - a.y * b.x; }
		static float Mass(Body b) { return b.isStatic ? 0f : (b.massSum > 0f ? b.massSum : 1f); }
		static bool Moves(Body b) { return b != null && !b.isStatic && b.awake && b.active; }

		// --- bodies (the stand-in's components make and step them) ---

		internal static IntPtr CreateBody(B2DBody owner, Vector2 position, float angle, bool isStatic)
		{
			return Add(bodies, new Body { owner = owner, position = position, angle = angle, isStatic = isStatic });
		}

		// Its joints go with it; the other side of its touching pairs gets the end at the next step.
		internal static void DestroyBody(IntPtr body)
		{
			for (int i = 0; i < joints.Count; i++) {
				if (joints[i] != null && joints[i].body == (int)body) joints[i] = null;
			}
			bodies[(int)body - 1] = null;
		}

		internal static void SetActive(IntPtr body, bool active) { B(body).active = active; }
		internal static float GetAngle(IntPtr body) { return B(body).angle; }

		internal static void SetTransform(IntPtr body, Vector2 position, float angle)
		{
			Body b = B(body);
			b.position = position;
			b.angle = angle;
		}

		public static void GetPosition(IntPtr body, out Vector2 position) { position = B(body).position; }
		public static void GetLinearVelocity(IntPtr body, out Vector2 velocity) { velocity = B(body).velocity; }
		public static float GetAngularVelocity(IntPtr body) { return B(body).angularVelocity; }
		public static float GetMass(IntPtr body) { return Mass(B(body)); }
		public static void SetGravityScale(IntPtr body, float scale) { B(body).gravityScale = scale; }

		public static void SetLinearVelocity(IntPtr body, Vector2 velocity)
		{
			Body b = B(body);
			if (b.isStatic) return;
			if (velocity.sqrMagnitude > 0f) b.awake = true;
			b.velocity = velocity;
		}

		public static void SetAngularVelocity(IntPtr body, float velocity)
		{
			Body b = B(body);
			if (b.isStatic) return;
			if (velocity != 0f) b.awake = true;
			b.angularVelocity = velocity;
		}

		public static void SetAwake(IntPtr body, bool awake)
		{
			Body b = B(body);
			b.awake = awake;
			if (!awake) {
				b.velocity = Vector2.zero;
				b.angularVelocity = 0f;
			}
		}

		// --- fixtures ---

		// verts holds three points a triangle; each point is taken through the 2x3 transform whose rows are
		// right and up. The body's mass grows by each triangle's area times the density.
		public static void B2D_AddTriangleFixtures(ShapeDef def, IntPtr body, ref Vector2[] verts, int triangles, Vector3 right, Vector3 up, out int fixtures)
		{
			Body b = B(body);
			for (int t = 0; t < triangles; t++) {
				Fixture f = new Fixture { body = (int)body, next = b.firstFixture, index = def.index, sensor = def.isSensor };
				for (int k = 0; k < 3; k++) {
					Vector2 v = verts[t * 3 + k];
					f.local[k] = new Vector2(right.x * v.x + right.y * v.y + right.z, up.x * v.x + up.y * v.y + up.z);
				}
				b.massSum += def.density * Mathf.Abs(Cross(f.local[1] - f.local[0], f.local[2] - f.local[0])) * 0.5f;
				for (int g = b.firstFixture; g != 0; g = F(g).next) Share(f, F(g));
				b.firstFixture = (int)Add(fixtureTable, f);
			}
			fixtures = triangles;
		}

		// Marks the edges that triangles f and g of one body share as inside it.
		static void Share(Fixture f, Fixture g)
		{
			for (int k = 0; k < 3; k++) {
				for (int m = 0; m < 3; m++) {
					Vector2 a = f.local[k], b = f.local[(k + 1) % 3], c = g.local[m], d = g.local[(m + 1) % 3];
					if (((a - d).sqrMagnitude < 1e-8f && (b - c).sqrMagnitude < 1e-8f) || ((a - c).sqrMagnitude < 1e-8f && (b - d).sqrMagnitude < 1e-8f)) f.inner[k] = g.inner[m] = true;
				}
			}
		}

		public static IntPtr GetFixtureList(IntPtr body) { return new IntPtr(B(body).firstFixture); }
		public static IntPtr IterateFixtures(IntPtr fixture) { return new IntPtr(F((int)fixture).next); }

		public static int GetFixtureCount(IntPtr body)
		{
			int count = 0;
			for (int f = B(body).firstFixture; f != 0; f = F(f).next) count++;
			return count;
		}

		public static void SetFilterData(IntPtr fixture, int category, int mask, int group)
		{
			Fixture f = F((int)fixture);
			f.category = category;
			f.mask = mask;
			f.group = group;
		}

		public static void SetSensor(IntPtr fixture, bool sensor) { F((int)fixture).sensor = sensor; }

		// --- mouse joints: pull bodyB's origin to the target ---

		public static IntPtr CreateMouseJoint(IntPtr world, MouseJointDef def)
		{
			B(def.bodyB).awake = true;
			return Add(joints, new Joint { body = (int)def.bodyB, target = def.target, maxForce = def.maxForce, frequencyHz = def.frequencyHz, dampingRatio = def.dampingRatio });
		}

		public static void MouseJointSetTarget(IntPtr joint, Vector2 target)
		{
			Joint j = joints[(int)joint - 1];
			j.target = target;
			bodies[j.body - 1].awake = true;
		}

		public static void DestroyJoint(IntPtr world, IntPtr joint) { joints[(int)joint - 1] = null; }

		// A soft spring of frequencyHz and dampingRatio, solved for the velocity as Box2D's mouse joint does;
		// the impulse it keeps from step to step is capped by maxForce.
		static void Pull(Joint j, Body b, float h)
		{
			float m = Mass(b), omega = 2f * Mathf.PI * j.frequencyHz;
			float gamma = h * (2f * m * j.dampingRatio * omega + h * m * omega * omega);
			if (gamma != 0f) gamma = 1f / gamma;
			float beta = h * m * omega * omega * gamma;
			b.angularVelocity *= 0.98f;
			b.velocity += j.impulse / m;
			Vector2 old = j.impulse;
			j.impulse -= (b.velocity + (b.position - j.target) * beta + j.impulse * gamma) / (1f / m + gamma);
			if (j.impulse.magnitude > j.maxForce * h) j.impulse = j.impulse.normalized * (j.maxForce * h);
			b.velocity += (j.impulse - old) / m;
		}

		// --- the step ---

		internal static void Step(float h, Vector2 gravity)
		{
			foreach (Body b in bodies) {
				if (Moves(b)) b.velocity += gravity * (b.gravityScale * h);
			}
			foreach (Joint j in joints) {
				if (j != null && Moves(bodies[j.body - 1])) Pull(j, bodies[j.body - 1], h);
			}
			foreach (Body b in bodies) {
				if (!Moves(b)) continue;
				b.position += b.velocity * h;
				b.angle += b.angularVelocity * h;
			}

			HashSet<long> now = new HashSet<long>();
			foreach (Body b in bodies) {
				if (b != null && b.active) Place(b);
			}
			for (int i = 0; i < bodies.Count; i++) {
				Body a = bodies[i];
				if (a == null || !a.active) continue;
				for (int k = i + 1; k < bodies.Count; k++) {
					Body b = bodies[k];
					if (b == null || !b.active || a.isStatic && b.isStatic || !Boxes(a.min, a.max, b.min, b.max)) continue;
					for (int fa = a.firstFixture; fa != 0; fa = F(fa).next) {
						for (int fb = b.firstFixture; fb != 0; fb = F(fb).next) {
							Fixture x = F(fa), y = F(fb);
							Vector2 p, q;
							if (Filter(x, y) && Boxes(x.min, x.max, y.min, y.max) && Overlap(x.world, y.world, out p, out q)) now.Add(((long)fa << 32) | (uint)fb);
						}
					}
				}
			}
			List<long> ended = new List<long>(), begun = new List<long>();
			foreach (long pair in touching) {
				if (!now.Contains(pair)) ended.Add(pair);
			}
			foreach (long pair in now) {
				if (!touching.Contains(pair)) begun.Add(pair);
			}
			touching = now;
			foreach (long pair in ended) Report(pair, false);
			foreach (long pair in begun) Report(pair, true);
			Separate();
		}

		// A moving body overlapping fixtures of a static body (pairs the step found touching, neither a sensor) is
		// moved out along the shortest way that those pairs give, and the part of its velocity that goes into them
		// is turned back with a small restitution. A free body is moved all the way out, to a thin skin off the
		// fixtures, as Box2D's continuous collision stops it where it hits; a body that a mouse joint forces in is
		// moved a share of the depth each step, as Box2D's position correction does, so it overlaps for a while.
		const float Correction = 0.5f, Restitution = 0.2f, Skin = 0.01f;

		static void Separate()
		{
			for (int i = 0; i < bodies.Count; i++) {
				Body b = bodies[i];
				if (!Moves(b)) continue;
				bool held = joints.Exists(j => j != null && j.body == i + 1);
				foreach (Body wall in bodies) {
					if (wall == null || !wall.isStatic || !wall.active || !Boxes(b.min, b.max, wall.min, wall.max)) continue;
					float deepest = 0f;
					Vector2 push = Vector2.zero;
					for (int fa = b.firstFixture; fa != 0; fa = F(fa).next) {
						for (int fb = wall.firstFixture; fb != 0; fb = F(fb).next) {
							Fixture x = F(fa), y = F(fb);
							Vector2 n;
							float depth;
							long pair = x.body < y.body ? ((long)fa << 32) | (uint)fb : ((long)fb << 32) | (uint)fa;
							if (x.sensor || y.sensor || !touching.Contains(pair) || !Depth(x.world, y, out depth, out n)) continue;
							deepest = Mathf.Max(deepest, depth);
							push += n * depth;
						}
					}
					if (deepest == 0f) continue;
					Vector2 normal = push.normalized;
					b.position += normal * (held ? deepest * Correction : deepest + Skin);
					float into = Vector2.Dot(b.velocity, normal);
					if (into < 0f) b.velocity -= normal * (into * (1f + Restitution));
				}
			}
		}

		// Box2D's contact filter.
		static bool Filter(Fixture a, Fixture b)
		{
			if (a.group == b.group && a.group != 0) return a.group > 0;
			return (a.mask & b.category) != 0 && (a.category & b.mask) != 0;
		}

		static void Report(long pair, bool begin)
		{
			Fixture a = F((int)(pair >> 32)), b = F((int)(pair & 0xFFFFFFFF));
			Tell(a, b, begin);
			Tell(b, a, begin);
		}

		static void Tell(Fixture f, Fixture other, bool begin)
		{
			Body b = bodies[f.body - 1];
			if (b == null || !b.owner) return;
			foreach (MonoBehaviour m in b.owner.GetComponents<MonoBehaviour>()) {
				B2DCollisionListener listener = m as B2DCollisionListener;
				if (listener == null) continue;
				if (begin) listener.OnCollisionBegin(f.index, other.index, new IntPtr(f.body), new IntPtr(other.body));
				else listener.OnCollisionEnd(f.index, other.index);
			}
		}

		// --- geometry ---

		// Puts the body's fixtures in world space and bounds them and the body.
		static void Place(Body b)
		{
			float c = Mathf.Cos(b.angle), s = Mathf.Sin(b.angle);
			b.min = new Vector2(float.MaxValue, float.MaxValue);
			b.max = new Vector2(float.MinValue, float.MinValue);
			for (int i = b.firstFixture; i != 0; i = F(i).next) {
				Fixture f = F(i);
				f.min = new Vector2(float.MaxValue, float.MaxValue);
				f.max = new Vector2(float.MinValue, float.MinValue);
				for (int k = 0; k < 3; k++) {
					Vector2 l = f.local[k];
					Vector2 w = f.world[k] = new Vector2(b.position.x + c * l.x - s * l.y, b.position.y + s * l.x + c * l.y);
					Grow(ref f.min, ref f.max, w);
					Grow(ref b.min, ref b.max, w);
				}
			}
		}

		static void Grow(ref Vector2 min, ref Vector2 max, Vector2 p)
		{
			min = new Vector2(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y));
			max = new Vector2(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y));
		}

		static bool Boxes(Vector2 minA, Vector2 maxA, Vector2 minB, Vector2 maxB)
		{
			return minA.x <= maxB.x && minB.x <= maxA.x && minA.y <= maxB.y && minB.y <= maxA.y;
		}

		static bool Inside(Vector2 p, Vector2[] t)
		{
			float d1 = Cross(t[1] - t[0], p - t[0]), d2 = Cross(t[2] - t[1], p - t[1]), d3 = Cross(t[0] - t[2], p - t[2]);
			return !((d1 < 0 || d2 < 0 || d3 < 0) && (d1 > 0 || d2 > 0 || d3 > 0));
		}

		static bool Corner(Vector2[] a, Vector2[] b, out Vector2 p)
		{
			for (int i = 0; i < 3; i++) {
				p = a[i];
				if (Inside(p, b)) return true;
			}
			p = Vector2.zero;
			return false;
		}

		// Where segment p-p2 meets segment q-q2, as the fraction t along p-p2.
		static bool Segments(Vector2 p, Vector2 p2, Vector2 q, Vector2 q2, out float t)
		{
			Vector2 r = p2 - p, s = q2 - q, d = q - p;
			float den = Cross(r, s);
			t = den != 0f ? Cross(d, s) / den : -1f;
			float u = den != 0f ? Cross(d, r) / den : -1f;
			return t >= 0f && t <= 1f && u >= 0f && u <= 1f;
		}

		// Two triangles meet when a corner of one lies in the other or their edges cross. pa is a point of a
		// in b (a corner of a, else a crossing), pb a point of b in a.
		static bool Overlap(Vector2[] a, Vector2[] b, out Vector2 pa, out Vector2 pb)
		{
			bool inA = Corner(a, b, out pa), inB = Corner(b, a, out pb);
			if (!inA || !inB) {
				for (int i = 0; i < 3; i++) {
					for (int k = 0; k < 3; k++) {
						float t;
						if (!Segments(a[i], a[(i + 1) % 3], b[k], b[(k + 1) % 3], out t)) continue;
						Vector2 p = a[i] + (a[(i + 1) % 3] - a[i]) * t;
						if (!inA) pa = p;
						if (!inB) pb = p;
						return true;
					}
				}
			}
			if (!inA) pa = pb;
			if (!inB) pb = pa;
			return inA || inB;
		}

		// How far triangle a reaches into the static triangle b across b's outer edges (those no other triangle
		// of its body shares): the least depth along their normals, and the normal that moves a out by it.
		static bool Depth(Vector2[] a, Fixture b, out float depth, out Vector2 normal)
		{
			depth = float.MaxValue;
			normal = Vector2.zero;
			for (int i = 0; i < 3; i++) {
				if (b.inner[i]) continue;
				Vector2 edge = b.world[(i + 1) % 3] - b.world[i];
				Vector2 axis = new Vector2(-edge.y, edge.x).normalized;
				float minA, maxA, minB, maxB;
				Project(a, axis, out minA, out maxA);
				Project(b.world, axis, out minB, out maxB);
				float up = maxB - minA, down = maxA - minB;
				if (Mathf.Min(up, down) < depth) {
					depth = Mathf.Min(up, down);
					normal = up < down ? axis : -axis;
				}
			}
			return depth < float.MaxValue;
		}

		static void Project(Vector2[] t, Vector2 axis, out float min, out float max)
		{
			min = max = Vector2.Dot(t[0], axis);
			for (int k = 1; k < 3; k++) {
				float d = Vector2.Dot(t[k], axis);
				min = Mathf.Min(min, d);
				max = Mathf.Max(max, d);
			}
		}

		// --- queries ---

		public static bool TestOverLap(IntPtr bodyA, IntPtr bodyB, out Vector2 pointA, out Vector2 pointB)
		{
			Body a = B(bodyA), b = B(bodyB);
			Place(a);
			Place(b);
			for (int fa = a.firstFixture; fa != 0; fa = F(fa).next) {
				for (int fb = b.firstFixture; fb != 0; fb = F(fb).next) {
					Fixture x = F(fa), y = F(fb);
					if (Boxes(x.min, x.max, y.min, y.max) && Overlap(x.world, y.world, out pointA, out pointB)) return true;
				}
			}
			pointA = pointB = Vector2.zero;
			return false;
		}

		// The first place the segment p1-p2 enters one of count fixtures from list on; a fixture that holds p1
		// is not hit (as in Box2D).
		public static bool RayCastFixtureList(IntPtr list, int count, Vector2 p1, Vector2 p2, ref Vector2 hit)
		{
			float best = 2f;
			int n = 0;
			for (int i = (int)list; i != 0 && n < count; i = F(i).next, n++) {
				Fixture f = F(i);
				Place(bodies[f.body - 1]);
				if (Inside(p1, f.world)) continue;
				for (int k = 0; k < 3; k++) {
					float t;
					if (Segments(p1, p2, f.world[k], f.world[(k + 1) % 3], out t) && t < best) best = t;
				}
			}
			if (best > 1f) return false;
			hit = p1 + (p2 - p1) * best;
			return true;
		}
	}
}
