/// <summary>
/// Shared game state held in one lazily created instance: the fixed note tables and screen
/// positions for six pieces, plus the current piece, pressed key, answer count and flags that the
/// game scripts read and write.
/// </summary>
public class GlobalData
{
	//全部题集的音符数
	public int[] LenOfNotes = new int[]{
		30, 26, 30, 30, 24, 24
	};//LenOfNotes[]
	
	//所有合并音符的坐标值在云彩中的偏移位置
	public float[,] CloudPos = new float[,] {  //从上到下,从左到右
	    {-456.5215f,325.1379f},	//0
		{-352.4881f,318.0848f},	//1
		{-250.2178f,311.0317f},	//2
		{-149.7108f,311.0316f}, //3
		{-43.91402f,321.6113f}, //4
		{56.5928f,319.848f},	//5
		{153.5732f,311.0316f},	//6
		{252.3169f,309.2685f},	//7
		{351.0605f,318.0848f},	//8
	    {453.3308f,323.3746f} //9
	};
	
	//全部题集的音符
	public int[,] Notes = new int[,] {
		//识谱1
		{3,3,4,5,5,4,3,2,1,1,2,3,3,2,2,3,3,4,5,5,4,3,2,1,1,2,3,2,1,1},
		//识谱2
		{3,3,3,3,3,3,3,5,1,2,3,4,4,4,4,4,3,3,3,3,3,2,2,1,2,5,0,0,0,0},
		//听辨1
		{5,6,6,5,3,4,3,2,2,3,4,2,7,6,5,5,6,6,5,3,4,3,2,2,3,4,2,3,2,1},
		//听辨2
		{1,2,3,4,5,5,5,3,4,4,4,2,1,3,5,1,2,3,4,5,5,5,3,4,4,4,2,1,3,1},
		//听辨3
		{5,5,6,5,1,7,5,5,6,5,2,1,5,5,5,1,7,6,4,4,3,1,2,1,0,0,0,0,0,0},
		//听辨4
		{5,3,5,3,5,3,1,2,4,3,2,5,5,3,5,3,5,3,1,2,4,3,2,1,0,0,0,0,0,0}
	};//Notes[][]
	
	//Tips提示组件的X坐标值
	public float[] TipsPso = new float[7] {
		-439.4689f,
		-292.1156f,
		-146.0752f, 
		-00.3651f,
		145.1347f,
		290.9342f,
		436.8481f};
	/// <summary>
	/// Indexed by key number minus one, like TipsPso; key 1 places the pressed-key effect at
	/// KeyPos[0].
	/// </summary>
	public float[] KeyPos = new float[7] {
		-437.9292f,
		-291.714f,
		-145.0944f, 
		+00.1834f,
		146.4331f,
		291.7108f,
		438.0088f};
	
	/// <summary>
	/// The private constructor leaves GetSingleton as the only way to get an instance.
	/// </summary>
	private GlobalData(){}
	
	private static GlobalData Global = null;
	//存储当前关卡的题目的默认值
	public int WhichMusic{ get; set; }
	
	//存储当前被击中的琴键
	public int WhichKeyDown{ get; set; }
	
	//存储上一次回答的音符的答案
	public int NoteAnswered{ get; set; }
	
	//存储闪烁是的开关
	public bool IsFlick{ get; set; }
	
	//存储贴图渐入完成的标识
	public bool IsFadeOver{ get; set; }
	
	public static GlobalData GetSingleton()
	{
		if(Global==null){
			Global = new GlobalData();
		}
		return Global;
	}//GetSingleton()
	
	/// <summary>
	/// Resets per-round progress but not WhichMusic, so Button sets the piece after calling this,
	/// and a restart keeps the same piece.
	/// </summary>
	public void InitGameData()
	{
		WhichKeyDown = 0;
		NoteAnswered = 0;
		IsFlick = false;			//闪烁默认为关
		IsFadeOver = false;			//贴图渐入完成的标识
	}
}//class
