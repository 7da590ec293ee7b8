/*
 * Spreads work over frames. The coroutine runs OnStartFunc at once, then each queued action one
 * frame apart, and after one more frame runs OnFinishCallBack and closes the screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 加载界面：先执行OnStartFunc，再每帧执行一个action，最后OnFinishCallBack并关闭自己
/// </summary>
public class UILoading : UIBase
{
    public Action OnStartFunc;
    public Action OnFinishCallBack;
    private List<Action> actionList = new List<Action>();

    public void AddAction(Action action)
    {
        actionList.Add(action);
    }

    void Start()
    {
        StartCoroutine(coLoading());
    }

    IEnumerator coLoading()
    {
        if (OnStartFunc != null)
        {
            OnStartFunc();
        }
        // Count is read again on each pass, so actions added while loading, even by an action,
        // also run.
        for (int i = 0; i < actionList.Count; i++)
        {
            // Each action waits one frame first, so with three actions OnFinishCallBack runs four
            // frames after OnStartFunc.
            yield return 0;
            actionList[i]();
        }
        yield return 0;
        if (OnFinishCallBack != null)
        {
            OnFinishCallBack();
        }
        Close();
    }
}
