/*
 * Lists the three game phases: playing, gameover and inicio.
 */
using UnityEngine;

public enum GameState {
	playing,
	gameover,
	inicio
}
