/*
 * Declares a single parameterless action that implementers run when doAction is called.
 */
using UnityEngine;

public interface IAction {

    void doAction();
}
