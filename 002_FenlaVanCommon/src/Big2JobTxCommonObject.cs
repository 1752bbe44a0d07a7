using FenlaVan.Core.Document;
using FenlaVan.Core.Job.Format;

namespace FenlaVan.Common
{
    public abstract class Big2JobTxCommonObject : Big2JobObject
    {
        #region JobTxGroup Objs Method
        /// <summary>
        /// 후처리배치 시에 이 메소드를 가지고 있는 트랜젝션이 호출되기 직전에 호출된다
        /// </summary>
        public abstract void PrePrepare();

        /// <summary>
        /// 후처리배치 시에 이 메소드를 가지고 있는 트랜젝션이 호출한 이후에 호출 된다
        /// </summary>
        public abstract void PostPrepare();

        /// <summary>
        /// 후처리배치 시에 이 메소드를 가지고 있는 트랜젝션이 실행되기 직전에 호출된다
        /// </summary>
        public abstract void PreExecute();

        /// <summary>
        /// 후처리배치 시에 이 메소드를 가지고 있는 트랜젝션이 실행된 이후에 호출 된다
        /// </summary>
        public abstract void PostExecute();
        #endregion
    }
}
