// Stand-in for the Unity engine's math types, with the members that the game's scripts call. It is
// not the engine.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2( float x, float y )
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3( float x, float y, float z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3( 0.0f, 0.0f, 0.0f ); }
		}

		public float magnitude
		{
			get { return (float) Math.Sqrt( Dot( this, this ) ); }
		}

		public Vector3 normalized
		{
			get {
				float m = magnitude;
				return m > 1e-5f ? this * ( 1.0f / m ) : zero;
			}
		}

		public static Vector3 operator +( Vector3 a, Vector3 b )
		{
			return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );
		}

		public static Vector3 operator -( Vector3 a, Vector3 b )
		{
			return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z );
		}

		public static Vector3 operator *( Vector3 a, float d )
		{
			return new Vector3( a.x * d, a.y * d, a.z * d );
		}

		public static implicit operator Vector2( Vector3 v )
		{
			return new Vector2( v.x, v.y );
		}

		public static float Dot( Vector3 a, Vector3 b )
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross( Vector3 a, Vector3 b )
		{
			return new Vector3( a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x );
		}

		public static float Distance( Vector3 a, Vector3 b )
		{
			return ( a - b ).magnitude;
		}

		// Turns the direction from a to b and moves the length between theirs; t is clamped to 0..1.
		public static Vector3 Slerp( Vector3 a, Vector3 b, float t )
		{
			t = Math.Clamp( t, 0.0f, 1.0f );
			float la = a.magnitude;
			float lb = b.magnitude;
			Vector3 lerp = a + ( b - a ) * t;
			if ( la < 1e-5f || lb < 1e-5f ) {
				return lerp;
			}
			double angle = Math.Acos( Math.Clamp( Dot( a, b ) / ( la * lb ), -1.0f, 1.0f ) );
			double s = Math.Sin( angle );
			if ( s < 1e-5 ) {
				return lerp;
			}
			Vector3 dir = a * (float) ( Math.Sin( ( 1.0 - t ) * angle ) / s / la ) + b * (float) ( Math.Sin( t * angle ) / s / lb );
			return dir * ( la + ( lb - la ) * t );
		}

		public override string ToString()
		{
			return "(" + x.ToString( "0.00" ) + ", " + y.ToString( "0.00" ) + ", " + z.ToString( "0.00" ) + ")";
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion( float x, float y, float z, float w )
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity
		{
			get { return new Quaternion( 0.0f, 0.0f, 0.0f, 1.0f ); }
		}

		// Degrees, turned about z, then x, then y.
		public Vector3 eulerAngles
		{
			set { this = Axis( new Vector3( 0, 1, 0 ), value.y ) * Axis( new Vector3( 1, 0, 0 ), value.x ) * Axis( new Vector3( 0, 0, 1 ), value.z ); }
		}

		private static Quaternion Axis( Vector3 axis, float degrees )
		{
			double half = degrees * Math.PI / 360.0;
			Vector3 v = axis * (float) Math.Sin( half );
			return new Quaternion( v.x, v.y, v.z, (float) Math.Cos( half ) );
		}

		public static Quaternion operator *( Quaternion a, Quaternion b )
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z );
		}

		// Turns +z to forward, keeping +y up.
		public static Quaternion LookRotation( Vector3 forward )
		{
			Vector3 fz = forward.normalized;
			if ( fz.magnitude < 0.5f ) {
				return identity;
			}
			Vector3 fx = Vector3.Cross( new Vector3( 0, 1, 0 ), fz ).normalized;
			if ( fx.magnitude < 0.5f ) {
				fx = new Vector3( 1, 0, 0 );
			}
			Vector3 fy = Vector3.Cross( fz, fx );
			float trace = fx.x + fy.y + fz.z;
			if ( trace > 0.0f ) {
				float s = (float) Math.Sqrt( trace + 1.0f ) * 2.0f;
				return new Quaternion( ( fy.z - fz.y ) / s, ( fz.x - fx.z ) / s, ( fx.y - fy.x ) / s, s / 4.0f );
			}
			if ( fx.x > fy.y && fx.x > fz.z ) {
				float s = (float) Math.Sqrt( 1.0f + fx.x - fy.y - fz.z ) * 2.0f;
				return new Quaternion( s / 4.0f, ( fy.x + fx.y ) / s, ( fz.x + fx.z ) / s, ( fy.z - fz.y ) / s );
			}
			if ( fy.y > fz.z ) {
				float s = (float) Math.Sqrt( 1.0f + fy.y - fx.x - fz.z ) * 2.0f;
				return new Quaternion( ( fy.x + fx.y ) / s, s / 4.0f, ( fz.y + fy.z ) / s, ( fz.x - fx.z ) / s );
			}
			float t = (float) Math.Sqrt( 1.0f + fz.z - fx.x - fy.y ) * 2.0f;
			return new Quaternion( ( fz.x + fx.z ) / t, ( fz.y + fy.z ) / t, t / 4.0f, ( fx.y - fy.x ) / t );
		}
	}

	public static class Mathf
	{
		public const float PI = (float) Math.PI;

		public static float Sin( float f )
		{
			return (float) Math.Sin( f );
		}

		public static float Cos( float f )
		{
			return (float) Math.Cos( f );
		}
	}

	public static class Random
	{
		private static System.Random rng = new System.Random();

		// Either bound may be the larger.
		public static float Range( float min, float max )
		{
			// The draw comes from NextDouble, which stays below 1, whereas Unity's float Range
			// includes max.
			return min + (float) rng.NextDouble() * ( max - min );
		}

		// The upper bound is left out.
		public static int Range( int min, int max )
		{
			return max > min ? rng.Next( min, max ) : min;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray( Vector3 origin, Vector3 direction )
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		// Hits the nearest active object's sphere collider along the ray.
		public static bool Raycast( Ray ray, out RaycastHit hit )
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach ( GameObject obj in Player.objects ) {
				SphereCollider c = obj.GetComponent<SphereCollider>();
				// Only SphereCollider is tested here, while Unity's raycast hits every collider
				// type.
				if ( !obj.active || !c ) {
					continue;
				}
				Vector3 o = ray.origin - obj.transform.position;
				float b = Vector3.Dot( o, ray.direction );
				// The radius is used as set, ignoring the object's scale, unlike Unity, which
				// scales a sphere collider by its transform.
				float disc = b * b - Vector3.Dot( o, o ) + c.radius * c.radius;
				if ( disc < 0.0f ) {
					continue;
				}
				float t = -b - (float) Math.Sqrt( disc );
				// A ray that starts inside the sphere takes the far crossing and still hits,
				// unlike Unity, whose raycasts skip colliders that contain the origin.
				if ( t < 0.0f ) {
					t = -b + (float) Math.Sqrt( disc );
				}
				if ( t >= 0.0f && t < nearest ) {
					nearest = t;
					hit.point = ray.origin + ray.direction * t;
					hit.collider = c;
				}
			}
			return hit.collider;
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect( float x, float y, float width, float height )
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains( Vector2 point )
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}
}
