/*
 * Plays a fixed float array as streamed audio: OnAudioRead copies the next data.Length samples
 * starting at position and advances position, and OnAudioSetPosition moves it.
 */
using UnityEngine;

public class LeanAudioStream {

	public int position;
	public AudioClip audioClip;

	public float[] audioArr;

	public LeanAudioStream(float[] audioArr){
		this.audioArr = audioArr;
	}

	public void OnAudioRead(float[] data){
		for (int i = 0; i < data.Length; ++i, ++position){
			data[i] = audioArr[position];
		}
	}
	
	public void OnAudioSetPosition(int newPosition){
		position = newPosition;
	}
}
