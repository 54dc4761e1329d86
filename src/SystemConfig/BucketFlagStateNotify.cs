/*
 * Groups twelve bucket state objects, numbered 01 through 12, so a view can bind to each bucket's
 * state through one object. The constructor creates every slot, so a binding path such as
 * BucketNO_05FlagStateNotify.Value resolves at once without a null check. The slots are plain
 * auto-properties, so change notices come from each BucketNotify's own PropertyChanged event, not
 * from this container. Views therefore bind to the inner objects' Value, PLCBucketNo or AreaNo
 * properties. The container also implements INotifyPropertyChanged and IDisposable for callers
 * that treat it like the other notify classes.
 */
using System;
using System.ComponentModel;

namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    /// <summary>
    ///料桶使用状态通知
    /// </summary>
    public class BucketFlagStateNotify : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// One slot per bucket; the two-digit suffix is part of any binding path that reaches it.
        /// </summary>
        public BucketNotify BucketNO_01FlagStateNotify { get; set; }

        public BucketNotify BucketNO_02FlagStateNotify { get; set; }

        public BucketNotify BucketNO_03FlagStateNotify { get; set; }

        public BucketNotify BucketNO_04FlagStateNotify { get; set; }

        public BucketNotify BucketNO_05FlagStateNotify { get; set; }

        public BucketNotify BucketNO_06FlagStateNotify { get; set; }

        public BucketNotify BucketNO_07FlagStateNotify { get; set; }

        public BucketNotify BucketNO_08FlagStateNotify { get; set; }

        public BucketNotify BucketNO_09FlagStateNotify { get; set; }

        public BucketNotify BucketNO_10FlagStateNotify { get; set; }

        public BucketNotify BucketNO_11FlagStateNotify { get; set; }

        public BucketNotify BucketNO_12FlagStateNotify { get; set; }

        /// <summary>
        /// Every slot is filled here, so all twelve start with Value false and both numbers 0.
        /// </summary>
        public BucketFlagStateNotify()
        {
            BucketNO_01FlagStateNotify = new BucketNotify();
            BucketNO_02FlagStateNotify = new BucketNotify();
            BucketNO_03FlagStateNotify = new BucketNotify();
            BucketNO_04FlagStateNotify = new BucketNotify();
            BucketNO_05FlagStateNotify = new BucketNotify();
            BucketNO_06FlagStateNotify = new BucketNotify();
            BucketNO_07FlagStateNotify = new BucketNotify();
            BucketNO_08FlagStateNotify = new BucketNotify();
            BucketNO_09FlagStateNotify = new BucketNotify();
            BucketNO_10FlagStateNotify = new BucketNotify();
            BucketNO_11FlagStateNotify = new BucketNotify();
            BucketNO_12FlagStateNotify = new BucketNotify();
        }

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
            // Raises only when at least one handler is attached.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
        }
    }
}
