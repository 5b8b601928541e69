using System;
using System.Collections.Generic;

namespace Newtonsoft.Json.Utilities
{
	internal class ThreadSafeStore<TKey, TValue>
	{
		private Dictionary<TKey, TValue> _store;
		private readonly Func<TKey, TValue> _creator;
		private readonly object _lock = new object();

		public ThreadSafeStore(Func<TKey, TValue> creator)
		{
			if (creator == null)
			{
				throw new ArgumentNullException("creator");
			}

			_creator = creator;
		}

		/// <summary>
		/// Reads take no lock. This depends on a stored dictionary never being changed once
		/// assigned to _store.
		/// </summary>
		public TValue Get(TKey key)
		{
			if (_store == null)
			{
				return AddValue(key);
			}

			TValue value;
			if (!_store.TryGetValue(key, out value))
			{
				return AddValue(key);
			}

			return value;
		}

		private TValue AddValue(TKey key)
		{
			// The creator runs outside the lock, so two threads may both create a value for one
			// key. The first one stored is returned to both.
			TValue value = _creator(key);

			lock (_lock)
			{
				if (_store == null)
				{
					//fill before publishing so readers never see a dictionary being changed
					Dictionary<TKey, TValue> store = new Dictionary<TKey, TValue>();
					store[key] = value;
					_store = store;
				}
				else
				{
					//another thread may have added it while we were creating ours
					TValue existingValue;
					if (_store.TryGetValue(key, out existingValue))
					{
						return existingValue;
					}

					//copy on write so readers never see a dictionary being changed
					Dictionary<TKey, TValue> newStore = new Dictionary<TKey, TValue>(_store);
					newStore[key] = value;
					_store = newStore;
				}

				return value;
			}
		}
	}
}
