//	게임 오브젝트 및 UI Flow이벤트 전달용 델리게이트
//	
//	일반 Call back signatiures 

public delegate void 					Callback				();
/// <summary>
/// Generic callback shapes taking one to three arguments.
/// </summary>
public delegate void 					Callback<T>				(T arg1);
public delegate void 					Callback<T,U>			(T arg1, U arg2);
public delegate void 					Callback<T,U,V>			(T arg1, U arg2, V arg3);
