/*
 * Nine numbered pairs of static string arrays, steps 0 through 8, each pair being a JP array and
 * an En array of three strings. Because the fields are static, callers read them through the class
 * without any instance of this MonoBehaviour.
 */
using UnityEngine;

public class TyotorealData : MonoBehaviour
{
	public static string[]TyutorealText0JP ={//0
		"aaaa",
		"bbb",
		"cccc"

	};
	/// <summary>
	/// Each En entry is a single space, so every En array has the same length of three as its JP
	/// partner.
	/// </summary>
	public static string[]TyutorealText0En ={
		" ",
		" ",
		" "
	};
	public static string[]TyutorealText1JP ={//1
		"aaaa",
		"bbb",
		"cccc"
	};
	public static string[]TyutorealText1En ={
		" ",
		" ",
		" "
	};
	public static string[]TyutorealText2JP ={//2
		"aaaa",
		"bbb",
		"cccc"
	};
	public static string[]TyutorealText2En ={
		" ",
		" ",
		" "
	};
	public static string[]TyutorealText3JP ={//3
		"aaaa",
		"bbb",
		"cccc"
	};
	public static string[]TyutorealText3En ={
		" ",
		" ",
		" "
	};
	public static string[]TyutorealText4JP ={//4
		"ddd",
		"ffff",
		"gggg"
	};
	public static string[]TyutorealText4En ={
		" ",
		" ",
		" "
	};
	public static string[]TyutorealText5JP ={//5
		"ggg",
		"hhhhh",
		"yyyyy"
	};
	public static string[]TyutorealText5En ={
		" ",
		" ",
		" "
	};
	public static string[]TyutorealText6JP ={//6
		"yyyy",
		"iiiii",
		"ppppp"
	};
	public static string[]TyutorealText6En ={
		" " ,
		" ",
		" "
	};
	public static string[]TyutorealText7JP ={//7
		"qqqq",
		"uuuuu",
		"zzzzz"
	};
	public static string[]TyutorealText7En ={
		" ",
		" ",
		" "
	};
	/// <summary>
	/// Step 8's JP lines are the same as step 7's.
	/// </summary>
	public static string[]TyutorealText8JP ={//8
		"qqqq",
		"uuuuu",
		"zzzzz"
	};
	public static string[]TyutorealText8En ={
		" ",
		" ",
		" "
	};
}
