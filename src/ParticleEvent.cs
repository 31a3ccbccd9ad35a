/*
 * Each time the object is enabled, empties the particle system of leftover particles and plays it
 * again from the start.
 */
using UnityEngine;



public class ParticleEvent : MonoBehaviour
{
  public ParticleSystem m_ParticleSystem;

  private void OnEnable()
  {
	m_ParticleSystem.Clear();
	
	m_ParticleSystem.Play();
  }






}
