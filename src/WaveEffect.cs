/*
 * Pauses and resumes a group of particle systems by zeroing and restoring their emission rates.
 * When no systems are assigned, Awake gathers them from the whole hierarchy and records each
 * starting rate in Emission_PS, which is indexed in parallel with particles_1. SetHide sets every
 * rate to zero, and SetShow activates the object and restores the saved rates.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaveEffect : MonoBehaviour {
    public ParticleSystem[] particles_1;
    public float[] Emission_PS;
    /// <summary>
    /// True only when Awake found at least one system; otherwise SetHide and SetShow leave emission
    /// untouched.
    /// </summary>
    private bool isExist;

    void Awake() {
        if (particles_1 == null || particles_1.Length == 0) {
            GetWaveEffect();
        }
        if (particles_1 != null && particles_1.Length != 0) {
            isExist = true;
            Emission_PS = new float[particles_1.Length];
            for (int i = 0; i < Emission_PS.Length; i++) {
                if (particles_1[i] != null) {
                    Emission_PS[i] = particles_1[i].emissionRate;
                }
            }
        }
    }

    public void SetHide() {
        if (isExist) {
            for (int i = 0; i < particles_1.Length; i++) {
                if (particles_1[i] != null) {
                    particles_1[i].emissionRate = 0.0f;
                }
            }
        }
    }

    public void SetImmediate(bool show) {
        this.gameObject.SetActive(show);        
    }

    public void SetShow() {
        SetImmediate(true);
        if (isExist) {
            for (int i = 0; i < particles_1.Length; i++) {
                if (particles_1[i] != null) particles_1[i].emissionRate = Emission_PS[i];
            }
        }
    }

    public void GetWaveEffect() {
        List<ParticleSystem> _temp = new List<ParticleSystem>();
        GetParticles(_temp, transform);
        particles_1 = _temp.ToArray();
        _temp.Clear();
    }

    /// <summary>
    /// Depth-first recursion that includes the starting transform itself, so parents are listed
    /// before their children.
    /// </summary>
    void GetParticles(List<ParticleSystem> t, Transform child) {
        if (child.GetComponent<ParticleSystem>()) {
            t.Add(child.GetComponent<ParticleSystem>());
        }
        for (int i = 0; i < child.childCount; i++) {
            GetParticles(t, child.GetChild(i));
        }
    }
}
