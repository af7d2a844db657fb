/*
 * Serializable UnityEvent passing purchase arguments to listeners, plus a separate argument-less
 * event field.
 */
using UnityEngine;
using Invector.vCamera;
using Invector.vCharacterController;
using System;

[Serializable]
public class MyEvents : UnityEngine.Events.UnityEvent<UnityEngine.Purchasing.PurchaseEventArgs>
{
    public UnityEngine.Events.UnityEvent MyEvent;
}
