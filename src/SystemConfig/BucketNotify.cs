/*
 * Bindable state for one bucket: an on/off Value, a PLC bucket number and an area number. Each
 * setter stores the new value and then raises PropertyChanged on every assignment, even when the
 * value is unchanged, so bound views refresh each time a poll writes. Dispose sets Value back to
 * false through its setter, so listeners see the reset.
 */
using System;
using System.ComponentModel;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    /// 料桶配置设置状态通知类
    /// </summary>
    public class BucketNotify : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// 状态改变事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 激发事件通知
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        void OnPropertyChanged(String propertyName)
        {
            // Does nothing when no handler is attached.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        bool _Value = false;
        /// <summary>
        /// 通知
        /// </summary>
        public bool Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // The check only guards the store; the notification below fires even when the
                // value is unchanged.
                if (_Value != value)
                {
                    _Value = value;
                }
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// 料桶编号
        /// </summary>
        int _PLCBucketNo = 0;
        public int PLCBucketNo
        {
            get
            {
                return _PLCBucketNo;
            }
            set
            {
                if (_PLCBucketNo != value)
                {
                    _PLCBucketNo = value;
                }
                // The change is announced under the name "BucketNo".
                OnPropertyChanged("BucketNo");
            }
        }

        int _AreaNo = 0;
        public int AreaNo
        {
            get
            {
                return _AreaNo;
            }
            set
            {
                if (_AreaNo != value)
                {
                    _AreaNo = value;
                }
                // Like the other setters, this raises on every assignment, so writing the same
                // area number again still refreshes bindings.
                OnPropertyChanged("AreaNo");
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Goes through the setter, so subscribers get a Value change notice before the object
            // is dropped.
            Value = false;
        }


    }
}
