/*
 * Holds the combat sound clips and the one AudioSource they play on; AttackSystem assigns a clip
 * and calls Play, so each new sound replaces the one playing.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour
{
    public AudioSource _audioSource;

    public AudioClip dead,crit,damage,miss,enemy_atk;

    public AudioClip knight_holy_strenght, knight_divine_blessing,knight_shield_bash ,knight_heroic_strike;

    public AudioClip wolf_bite,wolf_slash,wolf_howl,wolf_shroud;

    void Start()
    {
        // Start overwrites the field with this object's AudioSource, which RequireComponent
        // guarantees is present.
        _audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
