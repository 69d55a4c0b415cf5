/*
 * Holds whether a task faulted, and its exception if any.
 */
using System;

namespace ZalvoMex.Models {
    public class TaskResult {
        private bool _isFault;
        private Exception _exception;
    }
}
