/*
 * Extension methods on ReaderWriterLockSlim that run a delegate while holding a read, write or
 * upgradeable read lock. Each one enters the lock inside a try and exits it in finally, so the
 * lock is released even if the delegate throws. The generic overloads return the delegate's result
 * to the caller.
 */
using System;
using System.Threading;

namespace com.norriria.gameworks {
  public static class ReadWriteLockSlimExtend {
    /// <summary>
    /// Many threads can hold the read lock at the same time; a writer waits until every reader has
    /// exited.
    /// </summary>
    public static void PerformUsingReadLock(this ReaderWriterLockSlim readerWriterLockSlim, Action action) {
      try {
        readerWriterLockSlim.EnterReadLock();
        action();
      }
      finally {
        readerWriterLockSlim.ExitReadLock();
      }
    }

    public static T PerformUsingReadLock<T>(this ReaderWriterLockSlim readerWriterLockSlim, Func<T> action) {
      try {
        readerWriterLockSlim.EnterReadLock();
        // The result is captured before finally runs, so the value reaches the caller only after
        // the lock has been released.
        return action();
      }
      finally {
        readerWriterLockSlim.ExitReadLock();
      }
    }

    /// <summary>
    /// The write lock is exclusive and waits for all readers and upgradeable readers to leave.
    /// </summary>
    public static void PerformUsingWriteLock(this ReaderWriterLockSlim readerWriterLockSlim, Action action) {
      try {
        readerWriterLockSlim.EnterWriteLock();
        action();
      }
      finally {
        readerWriterLockSlim.ExitWriteLock();
      }
    }

    public static T PerformUsingWriteLock<T>(this ReaderWriterLockSlim readerWriterLockSlim, Func<T> action) {
      try {
        readerWriterLockSlim.EnterWriteLock();
        return action();
      }
      finally {
        readerWriterLockSlim.ExitWriteLock();
      }
    }

    /// <summary>
    /// Only one thread at a time can hold the upgradeable lock, though plain readers can share it;
    /// inside the action the caller may take the write lock to modify state after reading it.
    /// </summary>
    public static void PerformUsingUpgradeableReadLock(this ReaderWriterLockSlim readerWriterLockSlim, Action action) {
      try {
        readerWriterLockSlim.EnterUpgradeableReadLock();
        action();
      }
      finally {
        readerWriterLockSlim.ExitUpgradeableReadLock();
      }
    }

    public static T PerformUsingUpgradeableReadLock<T>(this ReaderWriterLockSlim readerWriterLockSlim, Func<T> action) {
      try {
        readerWriterLockSlim.EnterUpgradeableReadLock();
        return action();
      }
      finally {
        readerWriterLockSlim.ExitUpgradeableReadLock();
      }
    }
  }
}
