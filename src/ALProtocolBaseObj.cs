namespace MelnoVel
{
    /// <summary>
    /// 协议基础对象
    /// </summary>
    abstract class ALProtocolBaseObj
    {
        protected string variableName;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_variableName">变量名</param>
        public ALProtocolBaseObj ( string _variableName )
        {
            variableName = _variableName;
        }

        /// <summary>
        /// 获取变量名
        /// </summary>
        /// <returns></returns>
        public string getVariableName ()
        {
            return variableName;
        }

        /// <summary>
        /// 获取初始化函数
        /// </summary>
        /// <returns>初始化函数字符串</returns>
        public string getInitFunction ( LanguageType _langType )
        {
            // Passing null means the generated code uses the object's own variable name.
            return getInitFunction ( _langType, null );
        }

        /// <summary>
        /// 获取初始化函数
        /// </summary>
        /// <param name="_variableName">变量名</param>
        /// <returns>标准初始化函数字符串</returns>
        public abstract string getInitFunction ( LanguageType _langType, string _variableName );
        /// <summary>
        /// 获取类型字符串
        /// </summary>
        /// <returns></returns>
        public abstract string getClassName ( LanguageType _langType );

        /// <summary>
        /// 获取List类型字符串
        /// </summary>
        /// <returns></returns>
        public abstract string getListClassName ( LanguageType _langType );

        /// <summary>
        /// 能否获取在buffer里的静态大小
        /// </summary>
        /// <returns></returns>
        public abstract bool canbeStaticSize ();

        /// <summary>
        /// 获取是否可压缩
        /// </summary>
        /// <returns></returns>
        public abstract bool isZipAble ();

        /// <summary>
        /// 获取buffer长度
        /// </summary>
        /// <returns></returns>
        public abstract int getStaticSize ();

        /// <summary>
        /// 获取计算buffer大小函数
        /// </summary>
        /// <param name="_langType">语言类型</param>
        /// <param name="_sizeVariableName">大小变量名</param>
        /// <returns></returns>
        public string getUnzipSizeGetFunc ( LanguageType _langType, string _sizeVariableName )
        {
            // Emits a statement that adds this member's encoded size to the named size variable.
            return getUnzipSizeGetFunc ( _langType, _sizeVariableName, null );
        }

        /// <summary>
        /// 获取计算buffer大小函数
        /// </summary>
        /// <param name="_variableName">变量名</param>
        /// <returns></returns>
        public abstract string getUnzipSizeGetFunc ( LanguageType _langType, string _sizeVariableName, string _variableName );

        /// <summary>
        /// 获取getter方法
        /// </summary>
        /// <returns></returns>
        public abstract string getGetFunction ( LanguageType _langType );

        /// <summary>
        /// 获取setter方法
        /// </summary>
        /// <returns></returns>
        public abstract string getSetFunction ( LanguageType _langType );

        /// <summary>
        /// 获取写入buffer未压缩的方法
        /// </summary>
        /// <param name="_langType">语言类型</param>
        /// <param name="_bufName">buffer变量名</param>
        /// <returns></returns>
        public string getPutBufUnzipFunction ( LanguageType _langType, string _bufName )
        {
            return getPutBufUnzipFunction ( _langType, _bufName, null );
        }

        /// <summary>
        /// 获取写入buffer未压缩的方法
        /// </summary>
        /// <param name="_langType">语言类型</param>
        /// <param name="_bufName">buffer变量名</param>
        /// <returns></returns>
        public abstract string getPutBufUnzipFunction ( LanguageType _langType, string _bufName, string _variableName );

        /// <summary>
        /// 获取读取buffer未压缩的方法
        /// </summary>
        /// <param name="_langType">语言类型</param>
        /// <param name="_bufName">buffer变量名</param>
        /// <returns></returns>
        public string getGetBufUnzipFunction ( LanguageType _langType, string _bufName )
        {
            return getGetBufUnzipFunction ( _langType, _bufName, null );
        }

        /// <summary>
        /// 获取读取buffer未压缩的方法
        /// </summary>
        /// <param name="_langType">语言类型</param>
        /// <param name="_bufName">buffer变量名</param>
        /// <returns></returns>
        public abstract string getGetBufUnzipFunction ( LanguageType _langType, string _bufName, string _variableName );
    }
}
