/*
 * Batches log models and posts them as one JSON list to a web endpoint. TryAdd appends to a
 * pending buffer capped at MaxPendingCount, and a flush is requested when the buffer reaches
 * FlushCount or when the periodic timer finds pending entries. A flush request only sets a flag; a
 * single background worker loops while the flag is set, and each pass drains the whole buffer,
 * posts it and, on failure, puts the batch back at the front a limited number of times. The _sync
 * lock guards the buffer, _flushGate guards the request and worker flags, and the semaphore lets
 * one send run at a time.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Formula.Core.Extensions;
using Formula.Core.Handlers;
using Formula.Infrastructure.Logis.Core.Models;
using Formula.Services.Core;
using Formula.Services.Core.Extensions;
using RestSharp;

namespace Formula.Infrastructure.Logis.Core
{
	public class LogisServiceCore : WebApiServiceCore, ILogisServiceCore
	{
		/// <summary>
		/// -1(Infinite),
		/// 0(Zero),
		/// ...n(Seconds)...
		/// </summary>
		private const int DefaultFlushIntervalSeconds = 10;
		private const int DefaultMaxPendingCount = 50;
		private const int DefaultFlushCount = 5;
		/// <summary>
		/// A batch that keeps failing is put back at most this many times in a row; the failure
		/// after that drops it.
		/// </summary>
		private const int MaxRequeueCount = 3;

		private readonly ICorePropertyHandler _corePropertyHandler;
		private readonly Timer _flushTimer;
		private readonly Action<string> _logisSendErrorAction;
		/// <summary>
		/// Guards _flushRequested and _flushWorkerRunning, which are always read and changed
		/// together so that a request is never left without a worker.
		/// </summary>
		private readonly object _flushGate = new object();
		private readonly SemaphoreSlim _flushSemaphore = new SemaphoreSlim(1, 1);
		private readonly LogisLogData _logisLogData = new LogisLogData();
		/// <summary>
		/// Guards _logisLogData; every read or change of the buffer goes through it.
		/// </summary>
		private readonly object _sync = new object();
		private Task _flushWorkerTask = Task.CompletedTask;
		private int _disposeState;
		private bool _flushRequested;
		private bool _flushWorkerRunning;
		/// <summary>
		/// Counts consecutive failed sends; it is reset on success or when a batch is dropped.
		/// </summary>
		private int _requeueCount;

		protected LogisServiceCore(ICorePropertyHandler corePropertyHandler
								 , string hostUri
								 , string path
								 , bool isBeta
								 , string publisherName
								 , int flushCount = DefaultFlushCount
								 , int maxPendingCount = DefaultMaxPendingCount
								 ,Action<string> logisSendErrorAction = default)
			: base(NormalizeBaseUri(hostUri), -1)
		{
			_corePropertyHandler = corePropertyHandler ?? throw new ArgumentNullException(nameof(corePropertyHandler));
			IsBeta = isBeta;
			PublisherName = publisherName ?? throw new ArgumentNullException(nameof(publisherName));

			// Zero or negative settings fall back to the defaults, so both counts are positive
			// from here on.
			FlushCount = flushCount > 0
							 ? flushCount
							 : DefaultFlushCount;

			MaxPendingCount = maxPendingCount > 0
								  ? maxPendingCount
								  : DefaultMaxPendingCount;

			// The normalized host has no trailing slash, and path is appended with nothing
			// inserted between them.
			Uri = $"{NormalizeBaseUri(hostUri)}{path}";
			// A relative or malformed address disables the service: TryAdd then returns false and
			// flush requests do nothing.
			IsEnabled = System.Uri.TryCreate(Uri, UriKind.Absolute, out _);
			_logisSendErrorAction = logisSendErrorAction;

			// With the 10 second default the timer fires every 10000 ms; a value of 0 or -1 gives
			// 0 or -1000 ms, so no timer is created and flushes come only from the count threshold
			// or explicit calls.
			var flushIntervalSeconds = DefaultFlushIntervalSeconds;
			var flushIntervalMilliseconds = (int)TimeSpan.FromSeconds(flushIntervalSeconds).TotalMilliseconds;

			if (IsEnabled && flushIntervalMilliseconds > 0)
			{
				_flushTimer = new Timer(FlushTimerCallBack
									  , null
									  , flushIntervalMilliseconds
									  , flushIntervalMilliseconds);
			}
		}
		
		private string UserFlowSessionId => _corePropertyHandler.UserFlowSessionId;

		public bool IsDisposed => Volatile.Read(ref _disposeState) != 0;
		public string Uri { get; }
		public bool IsBeta { get; }
		public bool IsEnabled { get; }
		public string PublisherName { get; private set; }
		public int FlushCount { get; }
		public int MaxPendingCount { get; }

		public int PendingCount
		{
			get
			{
				lock (_sync)
				{
					return _logisLogData.Count;
				}
			}
		}

		/// <summary>
		/// Returns true once the entry is buffered, and false when the service is disabled or
		/// disposed, the entry is null, or anything throws.
		/// </summary>
		public bool TryAdd(BaseLogModel data)
		{
			if (!CanProcess())
			{
				return false;
			}

			// [without Exception]
			try
			{
				if (data == null)
				{
					return false;
				}

				var needFlush = false;

				// [Lock]
				lock (_sync)
				{
					// Entries are stamped with the current UTC time through ToIso8601Standard only
					// when FlushCount is above one; with a count of one, whatever LogDate the
					// caller set is kept.
					if (FlushCount > 1)
					{
						data.LogDate = DateTime.UtcNow.ToIso8601Standard();
					}

					_logisLogData.Add(data);
					// Trimming runs before the threshold check, so with MaxPendingCount 50 a 51st
					// entry drops the oldest and the count stays at 50.
					TrimPendingQueueIfNeeded();
					// With FlushCount 5 the fifth buffered entry triggers a flush, which is
					// requested only after the lock is released.
					needFlush = _logisLogData.Count >= GetSafeFlushCount();
				}

				if (needFlush)
				{
					Flush();
				}

				return true;
			}
			catch
			{
				// ignored
			}

			return false;
		}
		
		/// <summary>
		/// Logis log post flush
		/// </summary>
		public void Flush()
		{
			// Only records the request; the send happens on the background worker, so this returns
			// before anything is posted.
			TryRequestFlush(out _);
		}

		public Task FlushAsync()
		{
			// The returned task is the worker that will handle this request, either newly started
			// or already running, and it completes once that worker finds no further requests.
			return TryRequestFlush(out var flushWorkerTask) ? flushWorkerTask : Task.CompletedTask;
		}

		public virtual void UpdatePublisherName(string publisherName)
		{
			PublisherName = publisherName;
		}

		private bool TryRequestFlush(out Task flushWorkerTask)
		{
			flushWorkerTask = Task.CompletedTask;

			if (!CanProcess())
			{
				return false;
			}

			try
			{
				var startWorker = false;

				// [Lock]
				lock (_flushGate)
				{
					if (IsDisposed)
					{
						return false;
					}

					_flushRequested = true;

					// The running flag is checked and set under the same lock the worker uses when
					// it stops, so a request either reaches the running worker's loop or starts a
					// new worker.
					if (!_flushWorkerRunning)
					{
						_flushWorkerRunning = true;
						startWorker = true;
					}
				}

				flushWorkerTask = startWorker ? StartFlushWorkerAsync() : _flushWorkerTask;
				return true;
			}
			catch (Exception exception)
			{
				InvokeLogisSendErrorAction($"[{nameof(TryRequestFlush)}] Failed to request flush.\n{exception}");
				return false;
			}
		}

		private bool CanProcess()
		{
			return IsEnabled && IsDisposed == false;
		}

		/// <summary>
		/// Sends everything pending as one batch, not just FlushCount entries.
		/// </summary>
		private async Task FlushCoreAsync()
		{
			if (!CanProcess())
			{
				return;
			}

			var isSemaphoreAcquired = false;
			List<BaseLogModel> requestBody = null;

			try
			{
				await _flushSemaphore.WaitAsync().ConfigureAwait(false);
				isSemaphoreAcquired = true;

				// Checked again because Dispose may have run while this pass was waiting on the
				// semaphore.
				if (!CanProcess())
				{
					return;
				}

				requestBody = DequeueAll();

				if (requestBody.Count == 0)
				{
					return;
				}

				var restResponse = await PostAsync(Uri, requestBody).ConfigureAwait(false);

				// Any outcome other than a completed 2xx response becomes an exception, so the
				// catch below decides whether to requeue.
				if (!IsSendSuccess(restResponse))
				{
					var message = $"Logis send error. URI: {Uri}";
					// When the body parses as LogisErrorResult, its ToString text is added to the
					// message.
					var errorResult = restResponse?.Deserialize<LogisErrorResult>();

					if (errorResult != null)
					{
						message += $"\n{errorResult}";
					}

					throw new Exception(message);
				}

				_requeueCount = 0;
			}
			catch (Exception e)
			{
				InvokeLogisSendErrorAction($"[{nameof(FlushCoreAsync)}] Failed send logis log data. Logis Request Data Count: {requestBody?.Count}, RetryCount: {_requeueCount}, URI: {Uri}\n{e}");

				// Trace with MaxRequeueCount 3: the first three straight failures requeue the
				// batch and raise the counter to 3, and a fourth failure drops the batch and
				// resets the counter, so one batch is posted at most four times.
				if ((requestBody?.Count ?? 0) > 0)
				{
					if (_requeueCount < MaxRequeueCount)
					{
						_requeueCount += 1;
						RequeueFront(requestBody);
					}
					else
					{
						_requeueCount = 0;
					}
				}
			}
			finally
			{
				if (isSemaphoreAcquired)
				{
					try
					{
						_flushSemaphore.Release();
					}
					catch
					{
						// ignored
					}
				}
			}
		}

		private Task StartFlushWorkerAsync()
		{
			try
			{
				// Runs the request loop on the thread pool and keeps its task for FlushAsync and
				// Dispose.
				_flushWorkerTask = Task.Run(ProcessFlushRequestsSafelyAsync);
				return _flushWorkerTask;
			}
			catch (Exception exception)
			{
				lock (_flushGate)
				{
					// Clearing the flag lets the next request try again to start a worker.
					_flushWorkerRunning = false;
				}

				InvokeLogisSendErrorAction($"[{nameof(StartFlushWorkerAsync)}] Failed to start flush worker.\n{exception}");
				return Task.CompletedTask;
			}
		}

		/// <summary>
		/// Clears both flags on failure so the next flush request starts a fresh worker instead of
		/// relying on one that has stopped.
		/// </summary>
		private async Task ProcessFlushRequestsSafelyAsync()
		{
			try
			{
				await ProcessFlushRequestsAsync().ConfigureAwait(false);
			}
			catch (Exception exception)
			{
				// [Lock]
				lock (_flushGate)
				{
					_flushRequested = false;
					_flushWorkerRunning = false;
				}

				InvokeLogisSendErrorAction($"[{nameof(ProcessFlushRequestsSafelyAsync)}] Failed to process flush request.\n{exception}");
			}
		}
		
		/// <summary>
		/// Runs on a timer thread: skips the request when nothing is pending and reports errors
		/// through the callback instead of letting them escape.
		/// </summary>
		private void FlushTimerCallBack(object state)
		{
			try
			{
				if (!CanProcess() || PendingCount <= 0)
				{
					return;
				}

				Flush();
			}
			catch (Exception exception)
			{
				InvokeLogisSendErrorAction($"[{nameof(FlushTimerCallBack)}] Timer flush failed.\n{exception}");
			}
		}

		private void InvokeLogisSendErrorAction(string message)
		{
			try
			{
				// Messages are prefixed with the runtime type name, and exceptions from the
				// callback are swallowed.
				_logisSendErrorAction?.Invoke($"[{GetType()}]{message}");
			}
			catch
			{
				// ignored
			}
		}

		protected override void Dispose(bool disposable)
		{
			// The exchange on _disposeState makes the cleanup run only once, even if Dispose is
			// called repeatedly or concurrently.
			if (disposable && Interlocked.Exchange(ref _disposeState, 1) == 0)
			{
				try
				{
					// IsDisposed is already set at this point, so a timer callback that still runs
					// finds CanProcess false and does nothing.
					_flushTimer?.Change(Timeout.Infinite, Timeout.Infinite);
				}
				catch
				{
					// ignored
				}

				try
				{
					_flushTimer?.Dispose();
				}
				catch
				{
					// ignored
				}

				var flushWorkerTask = _flushWorkerTask;

				if (flushWorkerTask == null)
				{
					DisposeFlushSemaphore();
				}
				else
				{
					// The semaphore is disposed only after the current worker finishes, so a send
					// still in flight can release it.
					_ = flushWorkerTask.ContinueWith(_ => DisposeFlushSemaphore()
													, CancellationToken.None
													, TaskContinuationOptions.None
													, TaskScheduler.Default);
				}
			}

			base.Dispose(disposable);
		}

		private void DisposeFlushSemaphore()
		{
			try
			{
				_flushSemaphore.Dispose();
			}
			catch
			{
				// ignored
			}
		}

		private bool IsSendSuccess(RestResponse response)
		{
			if (response == null)
			{
				return false;
			}

			if (response.ResponseStatus != ResponseStatus.Completed)
			{
				return false;
			}

			var statusCode = (int)response.StatusCode;

			// Example: a completed 204 counts as success, while a 302, a 500 or a transport
			// failure does not.
			return statusCode >= (int)HttpStatusCode.OK && statusCode <= 299;
		}

		/// <summary>
		/// Puts a failed batch back ahead of newer entries and then trims, so if the combined
		/// buffer exceeds MaxPendingCount the oldest entries, those of the failed batch, are
		/// dropped first.
		/// </summary>
		private void RequeueFront(IReadOnlyList<BaseLogModel> items)
		{
			if (items == null || items.Count == 0)
			{
				return;
			}

			lock (_sync)
			{
				_logisLogData.PrependRange(items);
				TrimPendingQueueIfNeeded();
			}
		}

		private List<BaseLogModel> DequeueAll()
		{
			lock (_sync)
			{
				// Empties the buffer under the lock, so entries added during a send wait for the
				// next pass.
				return _logisLogData.DrainAll();
			}
		}

		private async Task ProcessFlushRequestsAsync()
		{
			// Each pass clears the flag before sending, so a request that arrives during a send
			// causes exactly one more pass.
			while (true)
			{
				// [Lock]
				lock (_flushGate)
				{
					if (_flushRequested == false)
					{
						_flushWorkerRunning = false;
						break;
					}

					_flushRequested = false;
				}

				await FlushCoreAsync().ConfigureAwait(false);
			}
		}
		
		/// <summary>
		/// The caller must hold _sync. Example: with MaxPendingCount 50 and 53 entries, the 3
		/// oldest are removed.
		/// </summary>
		private void TrimPendingQueueIfNeeded()
		{
			var maxPendingCount = GetSafeMaxPendingCount();
			var exceedCount = _logisLogData.Count - maxPendingCount;

			if (exceedCount <= 0)
			{
				return;
			}

			_logisLogData.RemoveOldest(exceedCount);
		}

		private int GetSafeMaxPendingCount()
		{
			return MaxPendingCount <= 0
					   ? DefaultMaxPendingCount
					   : MaxPendingCount;
		}

		private int GetSafeFlushCount()
		{
			return FlushCount <= 0
					   ? DefaultFlushCount
					   : FlushCount;
		}

		protected override RestRequest CreateRestRequest(Method method
													   , string resource
													   , Action<RestRequest> requestConfig = null)
		{
			var restRequest = base.CreateRestRequest(method, resource, requestConfig);

			// The header uses the current PublisherName, so UpdatePublisherName affects the next
			// send; the session header is added only when the id is non-empty.
			restRequest.AddHeader(_corePropertyHandler.HeaderNcPublisherKey, PublisherName);

			if (!string.IsNullOrEmpty(UserFlowSessionId))
			{
				restRequest.AddHeader(_corePropertyHandler.HeaderPpSidKey, UserFlowSessionId);
			}
			
			return restRequest;
		}

		/// <summary>
		/// Normalize the base URI by removing any trailing slash characters.
		/// If the provided hostUri is not absolute, return it unchanged.
		/// </summary>
		/// <param name="hostUri">The raw host URI</param>
		/// <returns>The normalized base URI without a trailing slash</returns>
		private static string NormalizeBaseUri(string hostUri)
		{
			// For a bare host, Uri.ToString adds a slash, which TrimEnd then removes.
			return System.Uri.TryCreate(hostUri, UriKind.Absolute, out var uri)
					   ? uri.ToString()
							.TrimEnd('/')
					   : hostUri;
		}
	}
}
