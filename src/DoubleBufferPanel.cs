using System.Windows.Forms;

namespace TimeAxisControl
{
    /// <summary>
    /// 双缓冲panel
    /// </summary>
    public class DoubleBufferPanel : Panel
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DoubleBufferPanel()
        {
            //设置双缓冲
            this.DoubleBuffered = true;
        }
    }
}
