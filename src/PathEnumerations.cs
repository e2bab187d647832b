/** How much and what kind of information should be logged. */
public enum PathLog {
	None,
	Normal,
	Heavy,
	InGame,
	OnlyErrors
}

/** Defines the various heuristic functions. */
public enum Heuristic {
	Manhattan,
	DiagonalManhattan,
	Euclidean,
	/** No heuristics, this turns the search into Dijkstra's Algorithm. */
	None
}

/** Describes a multithreading mode used for computing tasks. */
public enum ThreadCount {
	/** No separate threads will be used. */
	None = 0,
	/// <summary>
	/// A fixed number of worker threads.
	/// </summary>
	One = 1,
	Two = 2,
	Three = 3,
	Four = 4,
	Five = 5,
	Six = 6,
	Seven = 7,
	Eight = 8,
	/// <summary>
	/// Negative values mean the thread count is chosen automatically, not used as a count.
	/// </summary>
	AutomaticLowLoad = -1,
	AutomaticHighLoad = -2
}

///<summary>Controls how the graph updates are threaded.</summary>
public enum GraphUpdateThreading {
	/** Run the graph update in the Unity thread. */
	UnityThread,
	/** Run the graph update function in a separate thread */
	SeparateThread,
	/** Run the graph update function in both the unity thread and in a separate thread */
	SeparateAndUnityInit
}

/// <summary>Describes a state of a path</summary>
public enum PathState {
	/// <summary>
	/// These are the stages a path goes through, in order.
	/// </summary>
	Created,
	PathQueue,
	Processing,
	ReturnQueue,
	Returned
}

public enum GraphDebugMode {
	Areas,
	G,
	H,
	F,
	Penalty,
	Connections,
	Tags
}

public enum PathCompleteState {
	/** The path has not been fully calculated */
	NotCalculated,

	/** The path could not be found */
	Error,

	/** The path has been fully calculated */
	Complete,

	/** The path reaches only part of the way to the target */
	Partial
}

public enum ConnectionType {
	Connection,
	ModifyNode
}
