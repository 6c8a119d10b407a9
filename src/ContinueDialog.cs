/*
 * Shows a dialog offering to resume the saved run, labelled with its wave, or to start a new game.
 * show stores a callback that both button handlers invoke; continue first copies the saved world
 * and wave into GameMap, while new game only sets the start type.
 */
using UnityEngine;
using System;
public class ContinueDialog : Dialog
{
	public tk2dTextMesh continueWaveText;
	private Action<int> onClickCallback;
	
	public void show(Action<int> callback){
		continueWaveText.text = "( " + PlayerData.ContinueWave() + " WAVE )";
		gameObject.SetActive(true);
		onClickCallback = callback;
	}
	
	private void onClickClose(){
		onClose ();
	}
	private void onClose(){
		gameObject.SetActive(false);
		AudioManager.instance.button.Play ();
	}
	private void onClickContinue(){
		GameMap.instance.gameStartType = "continue";
		GameMap.World = PlayerData.ContinueWorld();
		GameMap.Wave = PlayerData.ContinueWave();
		// Continue passes MathUtil.random(1, 0xffff) and new game passes 0. PlayerType is assigned
		// only after this call, so the callback still sees the previous player type.
		onClickCallback (MathUtil.random(1, 0xffff));
		AudioManager.instance.button.Play ();
		gameObject.SetActive(false);
		GameMap.PlayerType = PlayerData.LastPlayPlayer;
	}
	private void onClickNewGame(){
		GameMap.instance.gameStartType = "newgame";
		onClickCallback (0);
		AudioManager.instance.button.Play ();
		gameObject.SetActive (false);
	}
	
}
