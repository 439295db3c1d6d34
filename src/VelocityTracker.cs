using UnityEngine;

/// <summary>
/// Drag speed in pixels per second, taken from the last drag: its delta over the time since the
/// drag before it (or since Start).
/// </summary>
public class VelocityTracker {

	public float lastTime;

	private float m_VelocityX;
	private float m_VelocityY;

	public void Start(float t)
	{
		lastTime = t;
		m_VelocityX = 0;
		m_VelocityY = 0;
	}

	/// <summary>
	/// A second drag in the same frame (no time passed) keeps the speed measured before.
	/// </summary>
	public void Update(Vector2 delta, float t)
	{
		float dt = t - lastTime;
		if(dt > 0)
		{
			m_VelocityX = delta.x / dt;
			m_VelocityY = delta.y / dt;
		}
		lastTime = t;
	}

	public float GetVelocityX()
	{
		return m_VelocityX;
	}

	public float GetVelocityY()
	{
		return m_VelocityY;
	}
}
