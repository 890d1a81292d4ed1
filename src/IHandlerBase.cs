/*
 * Scene, popup and overlay handlers all share DoDataExchange, and each adds an enter hook taking
 * an untyped parameter and a leave hook; ITransition runs a timed effect as a coroutine with two
 * callbacks.
 */
using System;
using System.Collections;

public interface IHandlerBase
{
	void DoDataExchange();
}

public interface IGameScene : IHandlerBase
{
	void OnEnterScene(object param);
	void OnLeaveScene();
}

public interface IPopupWnd : IHandlerBase
{
	void OnEnterPopup(object param);
	void OnLeavePopup();
}

public interface IUIOverlay : IHandlerBase
{
	void OnEnterUIOveray(object param);
	void OnLeaveUIOveray();
}

public interface ITransition
{
	string Name { get; }
	IEnumerator ShowTransitionEffect(float duration, Action onDidLeaveScene, Action onDidEnterScene);
}
