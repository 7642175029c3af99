/*
 * Plays subtitle dialog events one at a time, in the order Play receives them. The playing dialog
 * stays at the head of the queue until its EndOfEvent fires. Then it is dequeued and the next one
 * starts. A game reset or a game state change drops the whole queue and detaches from the playing
 * event. A separate lock count only affects what IsDialogQueueBusy reports.
 */
using System.Collections.Generic;
using UnityEngine;

public class PMDialogsQueue : UnitySingleton<PMDialogsQueue> {
    private Queue<PMDialogStruct> dialogsQueue;
    private int lockCount;
    private bool isPlaying;

    public override void Init() {
        base.Init();

        // Initial capacity only; the queue grows as more dialogs arrive.
        dialogsQueue = new Queue<PMDialogStruct>(10);
        lockCount = 0;
        isPlaying = false;
        GameEventManager.OnChangeGameState += OnChangeGameState;
        GameEventManager.OnGameReset += OnGameReset;
    }

    private void OnDestroy() {
        GameEventManager.OnChangeGameState -= OnChangeGameState;
        GameEventManager.OnGameReset -= OnGameReset;

        if(isPlaying && dialogsQueue.Count>0){
            if(dialogsQueue.Peek().subtitlesEvent != null){
                dialogsQueue.Peek().subtitlesEvent.EndOfEvent -= EndOfCurrentEvent;
            }
        }
    }

    private void OnGameReset() {
        // Detaching before clearing keeps a late EndOfEvent from calling Dequeue on the emptied
        // queue.
        if(isPlaying) {
            dialogsQueue.Peek().subtitlesEvent.EndOfEvent -= EndOfCurrentEvent;
            isPlaying = false;
        }
        dialogsQueue.Clear();
        lockCount = 0;
    }

    private void OnChangeGameState(GameState previous, GameState current) {
        if(isPlaying) {
            dialogsQueue.Peek().subtitlesEvent.EndOfEvent -= EndOfCurrentEvent;
            isPlaying = false;
        }
        dialogsQueue.Clear();
        lockCount = 0;
    }

    public void Play(AkSubtitlesEvent subtitleEvent, GameObject target) {
        PMDialogStruct dialog;
        dialog.subtitlesEvent = subtitleEvent;
        dialog.target = target;

        dialogsQueue.Enqueue(dialog);

        CheckForPlay();
    }

    private void EndOfCurrentEvent() {
        // Removes the finished dialog, which sat at the head for the whole time it played.
        dialogsQueue.Dequeue().subtitlesEvent.EndOfEvent -= EndOfCurrentEvent;
        isPlaying = false;

        GameEventManager.DialogEnd();

        CheckForPlay();
    }

    private void CheckForPlay() {
        // Play adds to the tail, so a dialog queued during playback waits for every earlier one.
        if(!isPlaying && dialogsQueue.Count > 0) {
            var dialog = dialogsQueue.Peek();
            dialog.subtitlesEvent.Play(dialog.target);
            GameEventManager.DialogStart(dialog.target);

            // Subscribes after starting playback and sets isPlaying so the next Play call only
            // enqueues.
            dialog.subtitlesEvent.EndOfEvent += EndOfCurrentEvent;
            isPlaying = true;
        }
    }

    /// <summary>
    /// Calls must be paired; extra unlocks drive the count below zero, and busy then stays false
    /// until enough locks cancel them out.
    /// </summary>
    public void LockQueue(bool doLock) {
        if(doLock) {
            lockCount++;
        } else {
            lockCount--;
        }
    }

    public bool IsDialogQueueBusy() {
        return (lockCount > 0) || isPlaying;
    }
}
