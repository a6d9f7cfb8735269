/*
 * Pairs a CustomButton with a delegateUpdateForButton callback in public fields.
 */
using UnityEngine;

public class ConfirmMenuForButton : CommonBase {
    public CustomButton     button;
    public delegateUpdateForButton callbackUpdate;
}
