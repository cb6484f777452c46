/*
 * Lists the three AI results: success, failure, or still in progress.
 */
using UnityEngine;

public enum AIResult {SUCCESS, FAILURE, INPROGRESS};
