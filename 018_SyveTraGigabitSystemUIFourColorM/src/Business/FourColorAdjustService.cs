using System.Collections.Generic;
using LCT.Utils.Models;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Protocol;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Business
{
    /// <summary>
    /// The four-colour adjustment jobs of the window over <see cref="FourColorHwClient"/>: each
    /// selected cabinet (target) with its module index (255 = every module of the cabinet, the
    /// lists are index-aligned). A job succeeds only when every target accepted it.
    /// </summary>
    public class FourColorAdjustService
    {
        private const int AllModules = 255;

        public FourColorAdjustService(ILCTServerBaseProxy serverProxy)
        {
            HwClient = new FourColorHwClient(serverProxy);
        }

        public FourColorHwClient HwClient { get; private set; }

        /// <summary>Zeroes the adjustment of one primary (white, red, green or blue) on the card.</summary>
        public bool TryResetPrimary(IList<ScanBoardPositionNew> targets, IList<int> moduleIndexes, FourColorPrimary primary)
        {
            return SendOper(targets, moduleIndexes, FourColorProtocolAddresses.OperOrderReset, ColorMaskOf(primary));
        }

        /// <summary>Zeroes the adjustment of every colour.</summary>
        public bool TryReset(IList<ScanBoardPositionNew> targets, IList<int> moduleIndexes)
        {
            return SendOper(targets, moduleIndexes, FourColorProtocolAddresses.OperOrderReset, FourColorProtocolAddresses.OperColorMaskAll);
        }

        /// <summary>Reads the coefficients of one cabinet: one module, or moduleCount modules for 255.</summary>
        public bool TryCopyCoef(ScanBoardPositionNew target, int moduleIndex, int moduleCount, out byte[] coef)
        {
            coef = null;
            if (target == null)
            {
                return false;
            }
            return HwClient.TryReadBatchCoef(target, moduleIndex, out coef, moduleCount);
        }

        /// <summary>
        /// Writes copied coefficients to every target, then applies them. One module's block
        /// (42 bytes) pasted on a whole cabinet is repeated for its moduleCount modules; a
        /// cabinet's blocks pasted on one module give that module the first block.
        /// </summary>
        public bool TryPasteCoef(IList<ScanBoardPositionNew> targets, IList<int> moduleIndexes, byte[] coef, int moduleCount)
        {
            int blockLength = FourColorProtocolAddresses.BatchCoefficientLength;
            if (targets == null || targets.Count == 0 || coef == null || coef.Length < blockLength)
            {
                return false;
            }
            int count = moduleCount < 1 ? 1 : (moduleCount > 32 ? 32 : moduleCount);
            for (int i = 0; i < targets.Count; i++)
            {
                int moduleIndex = ModuleIndexAt(moduleIndexes, i);
                byte[] data;
                if (moduleIndex == AllModules || moduleIndex < 0)
                {
                    data = coef.Length >= blockLength * count ? Take(coef, blockLength * count) : Repeat(coef, blockLength, count);
                }
                else
                {
                    data = Take(coef, blockLength);
                }
                if (!HwClient.TryWriteBatchCoef(targets[i], moduleIndex, data)
                    || !HwClient.TrySendOperCommand(targets[i], FourColorProtocolAddresses.OperOrderApply, moduleIndex))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>Saves (cures) the adjustment into flash on every sending card of the screen.</summary>
        public bool TryCureScreen(IList<ScanBoardPositionNew> senderTargets)
        {
            ScanBoardPositionNew last;
            bool hasLast;
            return HwClient.TrySendSenderBroadcastOper(senderTargets, FourColorProtocolAddresses.OperOrderSave, AllModules,
                FourColorProtocolAddresses.OperColorMaskAll, out last, out hasLast);
        }

        /// <summary>Undoes the adjustment since the last cure.</summary>
        public bool TryRestore(IList<ScanBoardPositionNew> targets, IList<int> moduleIndexes)
        {
            return SendOper(targets, moduleIndexes, FourColorProtocolAddresses.OperOrderUndo, FourColorProtocolAddresses.OperColorMaskAll);
        }

        /// <summary>Erases the cured coefficients from flash.</summary>
        public bool TryErase(IList<ScanBoardPositionNew> targets, IList<int> moduleIndexes)
        {
            return SendOper(targets, moduleIndexes, FourColorProtocolAddresses.OperOrderErase, FourColorProtocolAddresses.OperColorMaskAll);
        }

        /// <summary>Sends one 21-value adjustment delta (see RgbwAdjustValues.BuildInputMatrix21) to every target.</summary>
        public bool TrySendRodDelta(IList<ScanBoardPositionNew> targets, IList<int> moduleIndexes, int[] matrix21)
        {
            if (targets == null || targets.Count == 0 || matrix21 == null || matrix21.Length < 21)
            {
                return false;
            }
            for (int i = 0; i < targets.Count; i++)
            {
                byte[] payload = FourColorHwClient.BuildIncrementalAdjustPayload(matrix21, ModuleIndexAt(moduleIndexes, i));
                if (!HwClient.TrySendAdjustCommand(targets[i], payload))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adjust, import, erase need a selection, export a single one; curing acts on the whole
        /// screen whatever is selected.
        /// </summary>
        public SelectionEnableState GetSelectionEnableState(SelectionState selection)
        {
            bool any = selection != null && selection.HasSelection;
            return new SelectionEnableState
            {
                CanAdjust = any,
                CanImport = any,
                CanErase = any,
                CanExport = selection != null && selection.IsSingle,
                CanCure = true
            };
        }

        private bool SendOper(IList<ScanBoardPositionNew> targets, IList<int> moduleIndexes, byte order, byte colorMask)
        {
            if (targets == null || targets.Count == 0)
            {
                return false;
            }
            for (int i = 0; i < targets.Count; i++)
            {
                if (!HwClient.TrySendOperCommand(targets[i], order, ModuleIndexAt(moduleIndexes, i), colorMask))
                {
                    return false;
                }
            }
            return true;
        }

        private static int ModuleIndexAt(IList<int> moduleIndexes, int i)
        {
            return moduleIndexes != null && i < moduleIndexes.Count ? moduleIndexes[i] : AllModules;
        }

        private static byte ColorMaskOf(FourColorPrimary primary)
        {
            switch (primary)
            {
                case FourColorPrimary.Red:
                    return FourColorProtocolAddresses.OperColorMaskRed;
                case FourColorPrimary.Green:
                    return FourColorProtocolAddresses.OperColorMaskGreen;
                case FourColorPrimary.Blue:
                    return FourColorProtocolAddresses.OperColorMaskBlue;
                default:
                    return FourColorProtocolAddresses.OperColorMaskWhite;
            }
        }

        private static byte[] Take(byte[] data, int length)
        {
            byte[] result = new byte[length];
            System.Buffer.BlockCopy(data, 0, result, 0, length);
            return result;
        }

        private static byte[] Repeat(byte[] data, int blockLength, int count)
        {
            byte[] result = new byte[blockLength * count];
            for (int i = 0; i < count; i++)
            {
                System.Buffer.BlockCopy(data, 0, result, i * blockLength, blockLength);
            }
            return result;
        }
    }
}
