using System;
using System.Collections.Generic;
using ValraLix.Dsl.UserRestrictions;
using Microsoft.VisualStudio.Modeling;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Text;

/// <summary>
/// To customize serialization behavior create a partial class with the same name
/// and namespace as the helper class and implement any of the following methods:
/// 
/// void OnLoadingModel(ModelBus modelBus, SerializationResult result, ref bool cancelModelLoad);
/// void OnLoadedModel(ModelBus modelBus, SerializationResult result);
/// void OnSavingModel(ModelBus modelBus, SerializationResult result, ref bool cancelModelSave);
/// void OnSavedModel(ModelBus modelBus, SerializationResult result);
/// 
/// void OnLoadingDiagram(ModelBus modelBus, SerializationResult result, ref bool cancelDiagramLoad);
/// void OnLoadedDiagram(ModelBus modelBus, SerializationResult result);
/// void OnSavingDiagram(ModelBus modelBus, SerializationResult result, ref bool cancelDiagramSave);
/// void OnSavedDiagram(ModelBus modelBus, SerializationResult result);
/// </summary>
namespace ValraLix.Flow.HardwareDescription
{
    /// <summary>
    /// Helper class to save and load HardwareDescription models
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
    public sealed class HardwareDescriptionSerializationHelper : HardwareDescriptionSerializationHelperBase
    {
        /// <summary>
        /// Lazily created singleton; the getter does no locking, so it assumes single-threaded
        /// access from the designer.
        /// </summary>
        private static HardwareDescriptionSerializationHelper instance;
        private HardwareDescriptionSerializationHelper()
        { }

        /// <summary>
        /// Returns serialization helper instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static HardwareDescriptionSerializationHelper Instance
        {
            [DebuggerStepThrough]
            get
            {
                if (instance == null)
                    instance = new HardwareDescriptionSerializationHelper();

                return instance;
            }
        }
        //[User code]
        public override void SaveModel(SerializationResult serializationResult, HardwareDescriptionModel modelRoot, string fileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
        {
            // The version is raised before the base save so the written file carries the new
            // number; every save, even an unchanged one, raises it by one.
            IncVersion(modelRoot);
            base.SaveModel(serializationResult, modelRoot, fileName, encoding, writeOptionalPropertiesWithDefaultValue);
        }

        public override void SaveModelAndDiagram(SerializationResult serializationResult, HardwareDescriptionModel modelRoot, string modelFileName, HardwareDescriptionDiagram diagram, string diagramFileName, Encoding encoding, bool writeOptionalPropertiesWithDefaultValue)
        {
            // Same rule as SaveModel: the combined model and diagram save also writes the raised
            // version.
            IncVersion(modelRoot);
            base.SaveModelAndDiagram(serializationResult, modelRoot, modelFileName, diagram, diagramFileName, encoding, writeOptionalPropertiesWithDefaultValue);
        }

        /// <summary>
        /// Raises Version in its own store transaction, since store properties can only be changed
        /// inside one. At int.MaxValue it wraps to 1 instead of overflowing, e.g. 2147483647
        /// becomes 1.
        /// </summary>
        private void IncVersion(HardwareDescriptionModel modelRoot)
        {
            Transaction t = null;
            try
            {
                t = modelRoot.Store.TransactionManager.BeginTransaction("change version");
                if (modelRoot.Version < int.MaxValue)
                {
                    modelRoot.Version += 1;
                }
                else
                {
                    modelRoot.Version = 1;
                }
                t.Commit();
            }
            finally
            {
                // Reached with an active transaction only if something threw before Commit, so a
                // failed change is rolled back rather than left open.
                if (t != null && t.IsActive)
                    t.Rollback();
            }
        }

        /// <summary>
        /// After the base creates the diagram, platforms hidden by the user's restriction mode are
        /// removed from the model itself, not just from the view. Modes 1 and 2 drop driver
        /// platforms, modes 3 and 4 drop hardware platforms, and any other mode keeps everything.
        /// </summary>
        protected internal override HardwareDescriptionDiagram CreateDiagramHelper(Partition diagramPartition, ModelElement modelRoot)
        {
            HardwareDescriptionDiagram ret = base.CreateDiagramHelper(diagramPartition,modelRoot);
            HardwareDescriptionModel hwDescModel = (HardwareDescriptionModel)modelRoot;

            int restrictionMode = UserRestrictionProvider.GetRestrictionMode(hwDescModel.Store);

            // Platforms are collected first and removed afterwards, because removing from
            // Platforms while enumerating it would break the foreach.
            List<Platform> removeList = new List<Platform>();
            foreach (Platform p in hwDescModel.Platforms)
            {
                if ((restrictionMode == 1 || 
                     restrictionMode == 2) && p is DriverPlatform)
                {
                    removeList.Add(p);
                }
                else if ((restrictionMode == 3 || 
                          restrictionMode == 4) && p is HardwarePlatform)
                {
                    removeList.Add(p);
                }
            }

            foreach (Platform p in removeList)
            {
                hwDescModel.Platforms.Remove(p);
            }

            return ret;
        }
    }
}
