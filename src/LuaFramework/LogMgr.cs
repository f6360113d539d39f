/*
 * Log can be called from any thread: it makes the queue on first use and enqueues under a single
 * lock. Update copies and clears the queue while holding that lock, then writes the copied lines
 * to Debug after releasing it, so a line logged during output waits for the next Update.
 * OnApplicationQuit runs one last Update so lines queued before quitting still appear.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LuaFramework {
    /// <summary>
    /// Queues log lines from any thread; the main thread writes them out.
    /// </summary>
    public static class LogMgr {
        private static readonly object m_lock = new object();
        private static Queue<KeyValuePair<LogType, string>> m_logs;

        public static void CreateInst() {
            lock (m_lock) {
                // Checked inside the lock, so two threads arriving together still create only one
                // queue.
                if (m_logs == null) {
                    m_logs = new Queue<KeyValuePair<LogType, string>>();
                }
            }
        }

        public static void Log(LogType type, string message) {
            CreateInst();
            lock (m_lock) {
                m_logs.Enqueue(new KeyValuePair<LogType, string>(type, message));
            }
        }

        public static void Update() {
            List<KeyValuePair<LogType, string>> lines = new List<KeyValuePair<LogType, string>>();
            lock (m_lock) {
                if (m_logs == null) {
                    return;
                }
                lines.AddRange(m_logs);
                m_logs.Clear();
            }

            foreach (KeyValuePair<LogType, string> line in lines) {
                if (line.Key == LogType.Log) {
                    Debug.Log(line.Value);
                } else if (line.Key == LogType.Warning) {
                    Debug.LogWarning(line.Value);
                } else {
                    Debug.LogError(line.Value);
                }
            }
        }

        public static void OnApplicationQuit() {
            Update();
        }
    }
}
