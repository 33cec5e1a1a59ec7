/*
 * Lists, searches, creates, edits and deletes phone-book contacts, limiting each query and change
 * to the contact group stored in session as CodigoFenbeVoDoUsuario. All actions go through one
 * lazily created contact service. Writes call Salvar, then read IsValid and ListarMensagensDeErro
 * to report failures: as JSON for deletion and as model errors for editing. Successful searches
 * and saves return the _Listagem partial view with the group's matching contacts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using MireRo.Domain;
using MireRo.Domain.ViewModel;
using MireRo.Web.Library;
using MireRo.Web.Library.Data;


namespace MireRo.Web.Client.Controllers
{
    [MGAuthorization]
    public class AgendaTelefonicaController : MGWebController
    {
        private IBaseService<Contacts> _service;
        private IBaseService<Contacts> Servico
        {
            // The service is created with new on first use, not taken from the Ninject container,
            // and is reused for the rest of this controller instance.
            get { return _service ?? (_service = new BaseService<Contacts>()); }
        }

        public ActionResult Padrao()
        {
            //Carrega a listagem de contato do CallCenter
            List<ContactVM> contact = Servico.Pesquisar(x => x.FenbeVoID == CodigoFenbeVoDoUsuario).Select(x => new ContactVM { ContactID = x.ContactID, Name = x.Name, Number = x.Number}).ToList();

            return View(contact);
        }

        [HttpPost]
        public ActionResult Padrao(ContactVM entidade)
        {
            var queryContact = Servico.AsQueryable(x => x.FenbeVoID == CodigoFenbeVoDoUsuario);

            if (entidade != null)
            {
                // Filters are added only for non-empty fields, so an empty or null search returns
                // every contact of the group, while two filled fields must both match. ViewBag
                // keeps the terms for redisplay.
                if (!string.IsNullOrEmpty(entidade.Name))
                {
                    ViewBag.Nome = entidade.Name;
                    queryContact = queryContact.Where(x => x.Name.Contains(entidade.Name));
                }

                if (!string.IsNullOrEmpty(entidade.Number))
                {
                    ViewBag.Numero = entidade.Number;
                    queryContact = queryContact.Where(x => x.Number.Contains(entidade.Number));
                }
            }

            // ToList runs the filtered query first; the projection to ContactVM happens in memory.
            var retorno = queryContact.ToList().Select(x => new ContactVM { ContactID = x.ContactID, Name = x.Name, Number = x.Number}).ToList();

            return View("_Listagem", retorno);
        }

        [HttpPost]
        public JsonResult Excluir(int id)
        {
            // Matches both the id and the session group, so an id that belongs to another group
            // matches nothing here.
            Servico.Excluir(x => x.ContactID == id && x.FenbeVoID == CodigoFenbeVoDoUsuario);
            Servico.Salvar();

            if (!Servico.IsValid)
            {
                var erro = string.Join(Environment.NewLine, Servico.ListarMensagensDeErro());

                return Json(new { success = false, mensagem = erro }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { success = true, mensagem = "Contato excluído com sucesso" }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult Editar(int? id)
        {
            ContactVM contactPesquisa;

            // A missing, zero or negative id opens an empty form for a new contact.
            if (!id.HasValue || id <= 0)
            {
                contactPesquisa = new ContactVM();
            }
            else
            {
                var contact = Servico.Obter(x => x.ContactID == id && x.FenbeVoID == CodigoFenbeVoDoUsuario);
                contactPesquisa = new ContactVM() {ContactID = contact.ContactID, Name = contact.Name, Number = contact.Number };

            }

            return View(contactPesquisa);
        }

        [HttpPost]
        public ActionResult Editar(ContactVM entidade)
        {
            if (!ModelState.IsValid)
            {
                return View("Editar", entidade);
            }

            Contacts contact;

            // ContactID 0 means a new contact, which receives the session group. Otherwise the
            // contact is loaded within the group, and its fields are changed before Salvar.
            if (entidade.ContactID == 0)
            {
                contact = new Contacts {FenbeVoID = CodigoFenbeVoDoUsuario, Name = entidade.Name, Number = entidade.Number};
                Servico.Incluir(contact);
                Servico.Salvar();
            }
            else
            {
                contact = Servico.Obter(x => x.ContactID == entidade.ContactID && x.FenbeVoID == CodigoFenbeVoDoUsuario);
                contact.Name = entidade.Name;
                contact.Number = entidade.Number;
                Servico.Salvar();
            }

            if (!Servico.IsValid)
            {
                var erro = string.Join(Environment.NewLine, Servico.ListarMensagensDeErro());
                // Service errors are added under an empty key as model-level errors, which makes
                // the next ModelState check return the form with the messages.
                ModelState.AddModelError("", erro);
            }

            if (!ModelState.IsValid)
            {
                return View("Editar", entidade);
            }

            List<ContactVM> contactRetorno = Servico.Pesquisar(x => x.FenbeVoID == CodigoFenbeVoDoUsuario).Select(x => new ContactVM { ContactID = x.ContactID, Name = x.Name, Number = x.Number}).ToList();

            return View("_Listagem", contactRetorno);
        }

    }
}
