/*
 * Serializable set of voice clips: three praise clips and one happy-moment clip.
 */
using System;
using UnityEngine;

[Serializable]
public class MessagesSound {

	public AudioClip _acExcellent, _acGreat, _acPerfect;

	public AudioClip _acHappyMoment;
}
