/*
 * Adds one to the model root's Version before every model save, or model-and-diagram save, and
 * then hands off to the base helper. One shared instance is created lazily and returned by
 * Instance.
 */
using System;
using System.Text;
using Microsoft.VisualStudio.Modeling;
using System.Diagnostics;

namespace ValraLix.Flow.Datastructures
{
    public sealed class DatastructuresSerializationHelper : DatastructuresSerializationHelperBase
    {
        private static DatastructuresSerializationHelper instance;

        /// <summary>
        /// The version increment is committed in its own transaction before the base save runs.
        /// </summary>
        public override void SaveModel(SerializationResult serializationResult, DatastructureModel modelRoot, string fileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
        {
            this.IncVersion(modelRoot);
            base.SaveModel(serializationResult, modelRoot, fileName, encoding, writeOptionalPropertiesWithDefaultValue);
        }
        public override void SaveModelAndDiagram(SerializationResult serializationResult, DatastructureModel modelRoot, string modelFileName, DatastructuresDiagram diagram, string diagramFileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
        {
            this.IncVersion(modelRoot);
            base.SaveModelAndDiagram(serializationResult, modelRoot, modelFileName, diagram, diagramFileName, encoding, writeOptionalPropertiesWithDefaultValue);
        }

        /// <summary>
        /// Changes to the store need a transaction, so the increment is wrapped in one and
        /// committed. For example, 5 becomes 6, while Int32.MaxValue wraps to 1 instead of
        /// overflowing.
        /// </summary>
        private void IncVersion(DatastructureModel modelRoot)
        {
            using (Transaction t = modelRoot.Store.TransactionManager.BeginTransaction("change version"))
            {
                if (modelRoot.Version < Int32.MaxValue)
                    modelRoot.Version += 1;
                else
                    modelRoot.Version = 1;

                t.Commit();
            }

            
        }


        /// <summary>
        /// Private, so Instance is the only way to obtain a helper.
        /// </summary>
        private DatastructuresSerializationHelper()
        {
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DatastructuresSerializationHelper Instance
        {
            [DebuggerStepThrough]
            get
            {
                // The first access creates the helper, and later accesses return that same object.
                if (instance == null)
                    instance = new DatastructuresSerializationHelper();

                return instance;
            }
        }

    }
}
