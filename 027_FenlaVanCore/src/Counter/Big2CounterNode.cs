using System.Collections.Concurrent;
using System.Threading;

namespace FenlaVan.Core.Counter
{
	// 처리 시간 카운터 트리의 노드 : 자식은 id 별로 필요할 때 생성
	public class Big2CounterNode
	{
		private readonly ConcurrentDictionary<string, Big2CounterNode> _Children = new ConcurrentDictionary<string, Big2CounterNode>();

		private readonly Big2Counter _Counter = new Big2Counter();
		public Big2Counter Counter { get { return _Counter; } }

		public Big2CounterNode GetChild(string id)
		{
			return _Children.GetOrAdd(id ?? string.Empty, _ => new Big2CounterNode());
		}
	}

	// 호출 건수와 처리 시간(ms) 누계
	public class Big2Counter
	{
		private long _Count;
		private long _TotalMilliSeconds;

		public void AppendProcTime(int milliSeconds)
		{
			Interlocked.Increment(ref _Count);
			Interlocked.Add(ref _TotalMilliSeconds, milliSeconds);
		}
	}
}
