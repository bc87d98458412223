/*
 * Keeps ZoneGridElement nodes in a binary min-heap ordered by aStarEstimatedTotalCost, so Front
 * and Pop return the cheapest node. A parallel HashSet mirrors the list so Contains needs no
 * linear scan, and every method that adds or removes an element updates both. Push sifts the new
 * node up, Pop moves the last node to the root and sifts it down, and Remove rebuilds the whole
 * heap.
 */
using System.Collections;
using System.Collections.Generic;

public class PriorityQueue : IComparer
{
	private readonly List<ZoneGridElement> nodes;
	private readonly HashSet<ZoneGridElement> nodeHash;

	public PriorityQueue()
	{
		this.nodes = new List<ZoneGridElement>();
		this.nodeHash = new HashSet<ZoneGridElement>();
	}

	/// <summary>
	/// Returns the live backing list in heap order, not sorted order; changing it does not update
	/// the hash set.
	/// </summary>
	public List<ZoneGridElement> GetAllNodes()
	{
		return this.nodes;
	}

	public int GetLength()
	{
		return nodes.Count;
	}

	public int Compare(object o1, object o2)
	{
		ZoneGridElement zge1 = (ZoneGridElement)o1;
		ZoneGridElement zge2 = (ZoneGridElement)o2;
		if (zge1.aStarEstimatedTotalCost < zge2.aStarEstimatedTotalCost)
		{
			return -1;
		}

		if (zge1.aStarEstimatedTotalCost > zge2.aStarEstimatedTotalCost)
		{
			return 1;
		}

		return 0;
	}

	protected void SwitchElements(int i, int j)
	{
		ZoneGridElement h = nodes[i];
		nodes[i] = nodes[j];
		nodes[j] = h;
	}

	public int Push(ZoneGridElement node)
	{
		int tempPos = this.nodes.Count;
		this.nodes.Add(node);
		this.nodeHash.Add(node);

		//pushes the given node to the queue
		while (true)
		{
			if (tempPos == 0)
			{
				break;
			}

			// The parent of index i is (i - 1) / 2: index 4 has parent 1, and index 2 has parent
			// 0.
			int parentPos = (tempPos - 1) / 2;
			if (nodes[tempPos].aStarEstimatedTotalCost < nodes[parentPos].aStarEstimatedTotalCost)
			{
				this.SwitchElements(tempPos, parentPos);
				tempPos = parentPos;
			}
			else
			{
				break;
			}
		}

		return this.nodes.Count;
	}

	public ZoneGridElement Front()
	{
		if (nodes.Count > 0)
		{
			return nodes[0];
		}

		return null;
	}

	public ZoneGridElement Pop()
	{
		if (nodes.Count == 0)
		{
			return null;
		}

		//pops the front element
		ZoneGridElement front = this.nodes[0];
		this.nodeHash.Remove(this.nodes[0]);
		int last = this.nodes.Count - 1;
		// Moving the last element to the root keeps the tree complete, and SiftDown restores the
		// order; with one element, index 0 is copied onto itself and then removed.
		this.nodes[0] = this.nodes[last];
		this.nodes.RemoveAt(last);
		this.SiftDown(0);

		return front;
	}

	public bool Contains(ZoneGridElement node)
	{
		return this.nodeHash.Contains(node);
	}

	public void Remove(ZoneGridElement node)
	{
		// List.Remove takes out the first equal element wherever it sits, which can break heap
		// order, so the loop heapifies from the last parent (Count / 2 - 1) down to the root.
		this.nodes.Remove(node);
		this.nodeHash.Remove(node);
		for (int i = this.nodes.Count / 2 - 1; i >= 0; i--)
		{
			this.SiftDown(i);
		}
	}

	/// <summary>
	/// Swaps pos with its cheaper child until neither child (2i + 1, 2i + 2) costs less.
	/// </summary>
	private void SiftDown(int pos)
	{
		while (true)
		{
			int smallest = pos;
			int left = 2 * pos + 1;
			int right = left + 1;
			if (left < nodes.Count && nodes[left].aStarEstimatedTotalCost < nodes[smallest].aStarEstimatedTotalCost)
			{
				smallest = left;
			}

			if (right < nodes.Count && nodes[right].aStarEstimatedTotalCost < nodes[smallest].aStarEstimatedTotalCost)
			{
				smallest = right;
			}

			if (smallest == pos)
			{
				break;
			}

			this.SwitchElements(pos, smallest);
			pos = smallest;
		}
	}

	public void Clear()
	{
		this.nodes.Clear();
		this.nodeHash.Clear();
	}
}
