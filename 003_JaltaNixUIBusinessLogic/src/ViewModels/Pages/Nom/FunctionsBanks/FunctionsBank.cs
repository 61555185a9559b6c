/*
 * Creates or voids accounting and bank transaction documents, each made of a Cntretra header and
 * its Cntreite lines, in a JaltanixContext that the caller supplies and scoped to
 * SharedData.CiaCodigo. Generation first checks bank permissions through ValidPermitsToTheBank. It
 * then takes the next document number from a per-bank counter or a per-type sequence, advances
 * that counter, finds the lot whose date range holds the transaction date, and stages the header
 * and lines as inserts or updates. Cancellation zeroes amounts and marks records with '*' and
 * *NULO* text instead of deleting them. Neither method calls SaveChanges, so nothing persists
 * until the caller saves the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using JaltaNix.Data.Data;
using JaltaNix.Data.Models;
using JaltaNix.UI.BusinessLogic.ViewModels.Models.Cnt;
using JaltaNix.Utilities;
using Mapster;

namespace JaltaNix.UI.BusinessLogic.ViewModels.Pages.Nom.FunctionsBanks
{
    public static class FunctionsBank
    {
        /// <summary>
        /// On success this returns Success with the trimmed document number in Data. On failure it
        /// returns a message. The counter has already been advanced on a tracked entity when the
        /// lot or duplicate checks fail, so a caller that saves after a failure also saves that
        /// increment.
        /// </summary>
        public static Response<string> GenerateAccountingOrBankDocument(CntretraViewModel retra, List<CntreiteViewModel> cntreites, JaltanixContext dbContext, bool isBankTransaction = true)
        {

            var response = new Response<string>();

            if (isBankTransaction)
            {
                // Checks the signed-in user's rights for this bank and transaction type before any
                // counter is read.
                if (retra == null || !ValidPermitsToTheBank(retra.Codban, retra.Tiptra))
                {
                    response.Message = "no tiene permisos para realizar este tipo de transacción en este banco";
                    return response;
                }

                // Both codes are trimmed, so padded stored values still match.
                Cntrebat bank = dbContext.Cntrebats.FirstOrDefault(bank => bank.CiaCodigo == SharedData.CiaCodigo && bank.Tipban.Trim() == retra.Codban.Trim());



                if (bank == null)
                {
                    response.Message = "no se ha encontrado esta cuenta bancaria";
                    return response;
                }

                // Each listed type reads its own last-used number, adds one, pads it to six digits
                // and prefixes the bank code, so Codban "01" with Creban "000041" gives Doctra
                // "01000042". The counter is written back as Substring(2), which drops exactly two
                // characters. It therefore equals the padded number only for a two-character
                // Codban. Any other type leaves Doctra unchanged, and int.Parse throws on a
                // non-numeric counter.
                switch (retra.Tiptra.Trim())
                {
                    case "NC":

                        if (string.IsNullOrWhiteSpace(bank.Creban))
                        {
                            response.Message = "No se ha configurado, el ultimo numero de la nota de credito en la cuenta bancaria";
                            return response;
                        }
                        retra.Doctra = retra.Codban + (1 + int.Parse(bank.Creban)).ToString().PadLeft(6, '0');
                        bank.Creban = retra.Doctra.Substring(2);
                        break;
                    case "ND":
                        if (string.IsNullOrWhiteSpace(bank.Debban))
                        {
                            response.Message = "No se ha configurado, el ultimo numero de la nota de debito en la cuenta bancaria";
                            return response;
                        }
                        retra.Doctra = retra.Codban + (1 + int.Parse(bank.Debban)).ToString().PadLeft(6, '0');
                        bank.Debban = retra.Doctra.Substring(2);
                        break;
                    case "DP":
                        if (string.IsNullOrWhiteSpace(bank.Depban))
                        {
                            response.Message = "No se ha configurado, el ultimo numero del deposito en la cuenta bancaria";
                            return response;
                        }
                        retra.Doctra = retra.Codban + (1 + int.Parse(bank.Depban)).ToString().PadLeft(6, '0');
                        bank.Depban = retra.Doctra.Substring(2);
                        break;
                    case "CK":
                        if (string.IsNullOrWhiteSpace(bank.Cheban))
                        {
                            response.Message = "No se ha configurado, el ultimo numero del cheque en la cuenta bancaria";
                            return response;
                        }
                        retra.Doctra = retra.Codban + (1 + int.Parse(bank.Cheban)).ToString().PadLeft(6, '0');
                        bank.Cheban = retra.Doctra.Substring(2);
                        break;
                }

                // Marks the bank row as modified so that the new counter is written on save.
                dbContext.Cntrebats.Update(bank);

            }
            else
            {
                // This is the non-bank path, and this lookup filters only by transaction type, not
                // by company.
                var tretip = dbContext.Cntretips.FirstOrDefault(tretip => tretip.Tiptip.Trim() == retra.Tiptra.Trim());
                if (tretip == null)
                {
                    response.Message = "No se ha configurado la secuencia para este tipo de transacción";
                    return response;
                }
                // The eight-digit number is both the document number and the new stored sequence,
                // so Sectip "00000123" yields "00000124".
                retra.Doctra = (1 + int.Parse(tretip.Sectip)).ToString().PadLeft(8, '0');
                tretip.Sectip = retra.Doctra;
            }

            // Drops the time part so that only the day is compared. Fechatra.Value throws if the
            // date is null.
            DateTime fecha = new (retra.Fechatra.Value.Year, retra.Fechatra.Value.Month, retra.Fechatra.Value.Day);

            var lots = dbContext.SisLotes.Where(x => x.CiaCodigo == SharedData.CiaCodigo).ToList();

            // Inilot and Finlot are parsed as yyyyMMdd integers and compared with the transaction
            // day as an integer, inclusive at both ends. The first matching lot wins.
            var lote = lots.FirstOrDefault(lots => int.Parse(fecha.ToString("yyyyMMdd")) >= int.Parse(lots.Inilot)
            && int.Parse(fecha.ToString("yyyyMMdd")) <= int.Parse(lots.Finlot));
            if (lote == null)
            {
                response.Message = "no hay lote disponible en esta fecha de transferencia";
            }
            else
            {
                retra.Pertra = lote.Numper + lote.Numlot;
                // Lottra is the year followed by the zero-padded month, so month 3 ends in "03".
                retra.Lottra = $"{retra.Fechatra.Value.Year}{retra.Fechatra.Value.Month.ToString().PadLeft(2, '0')}";
                // Rejects a document number already stored for this transaction type, checked
                // across all companies.
                if (dbContext.Cntretras.FirstOrDefault(ax => ax.Tiptra == retra.Tiptra && ax.Doctra == retra.Doctra) != null)
                {
                    response.Message = $"El documento ya existe ({retra.Tiptra}-{retra.Doctra})";
                    response.Success = false;
                    return response;
                }
                if (dbContext.Cntretras.FirstOrDefault(ax => ax.Doctra == retra.Doctra && ax.CiaCodigo == SharedData.CiaCodigo && ax.Tiptra == retra.Tiptra) != null)
                {
                    var cntre = retra.Adapt<Cntretra>();
                    dbContext.Cntretras.Update(cntre);
                }
                else
                {
                    var cntre = retra.Adapt<Cntretra>();
                    dbContext.Cntretras.Add(cntre);
                }

                // Each line takes the header's document number, period and lot. Lines whose
                // CntSerial already exists are updated and the rest are added. AsNoTracking keeps
                // the lookup itself from attaching an entity with the same key as the adapted copy
                // passed to Update.
                foreach (var item in cntreites)
                {
                    var cntrei = dbContext.Cntreites.AsNoTracking().FirstOrDefault(i => i.CntSerial == item.CntSerial);

                    item.Doctra = retra.Doctra;
                    item.Pertra = retra.Pertra;
                    item.Lottra = retra.Lottra;

                    if (cntrei != null)
                    {
                        var cntre = item.Adapt<Cntreite>();

                        dbContext.Cntreites.Update(cntre);
                    }
                    else
                    {
                        var cntre = item.Adapt<Cntreite>();
                        dbContext.Cntreites.Add(cntre);
                    }
                }
                response.Success = true;
                response.Data = retra.Doctra.Trim();


            }
            return response;
        }

        /// <summary>
        /// Returns false when the company has no such bank. Returns true when the bank does not
        /// require per-user validation. Otherwise it needs the signed-in user's Cntbancocentros row
        /// for the bank and the flag for the transaction type equal to 1. This method opens its own
        /// JaltanixContext instances rather than using the caller's context.
        /// </summary>
        public static bool ValidPermitsToTheBank(string tipban, string tiptra)
        {
            var bancoCia = new JaltanixContext().Cntrebats.FirstOrDefault(x => x.Tipban.Trim() == tipban.Trim() && x.CiaCodigo == SharedData.CiaCodigo);
            if (bancoCia == null) return false;
            bool validarPer = bancoCia.Validarperban;


            if (!validarPer) return true;

            bool isValid = false;

            // The user is the signed-in one.
            var userItem = SharedData.UsuaItem;

            var banc = new JaltanixContext().Cntbancocentros.FirstOrDefault(x => x.CiaCodigo == SharedData.CiaCodigo && x.UsuaItem == userItem && x.Codban.Trim() == tipban.Trim());
            if (banc == null) return false;
            // tiptra is matched here without trimming, so a padded or unlisted type falls through
            // to false.
            switch (tiptra)
            {
                case "CK":
                    isValid = banc.UsuaCheque==1;
                    break;
                case "DP":
                    isValid = banc.UsuaDeposito == 1;
                    break;
                case "ND":
                    isValid = banc.UsuaNotadebito == 1;
                    break;
                case "NC":
                    isValid = banc.UsuaNotacredito == 1;
                    break;
            }
            return isValid;
        }


        /// <summary>
        /// Voids the document instead of deleting it: the header and lines are zeroed, marked '*'
        /// and tagged *NULO*, then staged on dbContext for update or insert. Only the bank path
        /// checks permissions and reconciliation.
        /// </summary>
        public static Response<string> CancelAccountingOrBankDocument(Cntretra retra, List<Cntreite> cntreites, JaltanixContext dbContext, bool isBankTransaction = true)
        {

            var response = new Response<string>();

            if (isBankTransaction)
            {
                if (retra == null || !ValidPermitsToTheBank(retra.Codban, retra.Tiptra))
                {
                    response.Message = "no tiene permisos para realizar este tipo de transacción en este banco";
                    response.Success = false;
                    return response;
                }

                var cntreco1 = dbContext.Cntreco1s.FirstOrDefault(x => x.CiaCodigo == SharedData.CiaCodigo && x.Codban == retra.Codban);

                // A bank transaction dated on or before the end date of the first reconciliation
                // row found for its bank is refused.
                if (cntreco1 != null && retra.Fechatra <= cntreco1.Fechafin)
                {
                    response.Message = "No es posible anular esta transacción pues pertenece a un período conciliado. Si desea anularla, recupere la conciliación.";
                    response.Success = false;
                    return response;
                }
            }

            retra.Comtc = 0;
            retra.Montra = 0;
            retra.Distra = "99";
            retra.Contra = string.Empty;
            // The original Obst01 text is copied to Obst03 before it is overwritten, so this line
            // must stay ahead of the next one.
            retra.Obst03 = retra.Obst01;
            retra.Obst01 = "*NULO*   *NULO*   *NULO*   *NULO*   *NULO*   *NULO*";
            retra.Balance = 0m;
            retra.Estado = '*';

            foreach (var reite in cntreites)
            {
                // Lines are matched on CntSerial, and the existing ones are updated while the
                // others are inserted.
                var cntrei = dbContext.Cntreites.FirstOrDefault(i => i.CntSerial == reite.CntSerial);
                reite.Debite = 0m;
                reite.Creite = 0m;
                reite.Detite = "*NULO*";
                reite.Estado = '*';
                if (cntrei != null)
                {
                    dbContext.Cntreites.Update(reite);
                }
                else
                {

                    dbContext.Cntreites.Add(reite);
                }
            }

            // The header is updated when a row with the same company, type and number exists, and
            // inserted otherwise.
            if (dbContext.Cntretras.FirstOrDefault(ax => ax.Doctra == retra.Doctra && ax.CiaCodigo == SharedData.CiaCodigo && ax.Tiptra == retra.Tiptra) != null)
            {
                dbContext.Cntretras.Update(retra);
            }
            else
            {
                dbContext.Cntretras.Add(retra);
            }
            response.Success = true;
            return response;
        }


    }
}
