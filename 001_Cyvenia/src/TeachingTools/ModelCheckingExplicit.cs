/*
 * Splits one specification formula, taken out of a quantified block, into the alternative pairs of
 * literal and block sets that replace that block. The caller passes the sets built so far (gA for
 * literals, gB for blocks), the block's quantifier (isExists), the block's two formula sets (bA,
 * which collects Next formulas, and bB, the rest) and the formula phi. Derived operators,
 * implication and negation are rewritten into simpler formulas and the loop tries again. Atoms,
 * conjunction, disjunction, path quantifiers, EX, AX and Next each return a result at once. F#
 * sets are immutable and Add returns a new set, so gA, gB, bA and bB as passed in stay as they
 * were, and each alternative is built from them independently.
 */
using System;
using qBlock = Cyvenia.TeachingTools.ModelCheckingExplicit.qBlock;
namespace Cyvenia.TeachingTools
{
public static partial class ModelCheckingExplicit {

        /// <summary>
        /// Returns a set of alternatives. In each pair, the first set is gA, possibly with one new
        /// literal, and the second is gB plus the new blocks. The result is an FSharpSet, so two
        /// alternatives that come out equal collapse into one, and a caller can get back a single
        /// pair where two were built. A formula shape that no case handles ends in
        /// TeachingToolFailure, not in an empty set.
        /// </summary>
        internal static Microsoft.FSharp.Collections.FSharpSet<Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>>
            DecomposeFormula(Microsoft.FSharp.Collections.FSharpSet<qBlock> gA, Microsoft.FSharp.Collections.FSharpSet<qBlock> gB, bool isExists, Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Specifications.SpecExpr> bA, Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Specifications.SpecExpr> bB, Cyvenia.Core.Specifications.SpecExpr phi)
        {
            // Each pass either returns or replaces phi with an equivalent formula and continues.
            // Every temporal unfolding below puts its recursive copy under Next, and the Next case
            // returns without unfolding it, so a call never expands the same operator twice.
            while (true)
            {
                // If neither quantifier branch matches phi (for example for Next, Always or a
                // negation), control falls past both chains to the shared rewrite code after them.
                if (isExists)
                {
                    // Existential quantification
                    if (phi.IsAtom) {
                        // The atom's payload is a boolean expression; the negation case further
                        // down builds one with BoolNeg and wraps it back into an Atom.
                        var a= ((Cyvenia.Core.Specifications.SpecExpr.Atom)phi).item;
                        // In an existential block the literal and the rest of the block must hold
                        // together, so they form one alternative: the literal goes to gA, and the
                        // block without phi stays in gB.
                        var f=qBlock.NewLiteral(a);
                        // Holds only what is left of the block; phi is not in bA or bB here, so
                        // after this step the atom is tracked only as a literal.
                        var s=qBlock.NewExistsBlock(bA,bB);
                        var t1=gA.Add(f);
                        var t2=gB.Add(s);
                        // gA now has the literal and gB the remaining block, and both are kept in
                        // the same single alternative.
                        var r=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(t1, t2);
                        return Microsoft.FSharp.Collections.SetModule.Singleton<Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>>(r);
                    } else if (phi.IsSpecConj)
                    {
                        // SpecConj holds its operands as a tuple; Item1 becomes g and Item2
                        // becomes e here.
                        var c= (Cyvenia.Core.Specifications.SpecExpr.SpecConj) phi;
                        var e= c.item.Item2; var g= c.item.Item1;
                        // Both conjuncts go into the same existential block, so they are required
                        // together, and the result is a single alternative. The other cases treat
                        // an existential block's formula set as a conjunction in the same way.
                        var s=qBlock.NewExistsBlock(bA, bB.Add(e).Add(g));
                        var t2=gB.Add(s);
                        var r=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(gA, t2);
                        return Microsoft.FSharp.Collections.SetModule.Singleton<Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>>(r);
                    } else if (phi.IsSpecDisj)
                    {
                        // Item1 is h and Item2 is g. Each disjunct gets its own copy of the block,
                        // which gives two alternatives.
                        var d= (Cyvenia.Core.Specifications.SpecExpr.SpecDisj) phi;
                        var g= d.item.Item2; var h= d.item.Item1;
                        // Example: with bB = {r} and phi = a ∨ b, the two alternatives carry
                        // Exists(bA,{r,a}) and Exists(bA,{r,b}). If a and b are the same formula,
                        // the two pairs are equal and the set holds only one.
                        var s=qBlock.NewExistsBlock(bA,bB.Add(h));
                        var t=qBlock.NewExistsBlock(bA,bB.Add(g));
                        var t1=gB.Add(s);
                        var r1=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(gA, t1);
                        var t2=gB.Add(t);
                        var r2=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(gA, t2);
                        // OfArray builds an FSharpSet, so the order of r1 and r2 has no effect on
                        // the result.
                        return Microsoft.FSharp.Collections.SetModule.OfArray(new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>[] {r1,r2});
                    } else if (phi.IsExistsPath)
                    {
                        // The path formula's body p opens a fresh existential block with an empty
                        // Next set and p as its only formula. It is kept apart from bA and bB.
                        var c= (Cyvenia.Core.Specifications.SpecExpr.ExistsPath) phi;
                        var p= c.item;
                        var s= qBlock.NewExistsBlock(new Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Specifications.SpecExpr>(Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Empty), new Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Specifications.SpecExpr>(Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Cons(p, Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Empty)));
                        // The rest of the current block is kept alongside the new block; both are
                        // added in one alternative, since both must hold.
                        var t=qBlock.NewExistsBlock(bA, bB);
                        // The order of the two Adds does not matter, because gB is a set; if t
                        // equals s, gB grows by just one block.
                        var t2=gB.Add(t).Add(s);
                        var r=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(gA, t2);
                        return Microsoft.FSharp.Collections.SetModule.Singleton<Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>>(r);
                    } else if (phi.IsForallPath)
                    {
                        // Same shape as the ExistsPath case, except that the body opens a
                        // universal block; the remainder t stays existential.
                        var c= (Cyvenia.Core.Specifications.SpecExpr.ForallPath) phi;
                        var p= c.item;
                        var s= qBlock.NewForallBlock(new Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Specifications.SpecExpr>(Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Empty), new Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Specifications.SpecExpr>(Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Cons(p, Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Empty)));
                        var t=qBlock.NewExistsBlock(bA, bB);
                        var t2=gB.Add(t).Add(s);
                        var r=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(gA, t2);
                        return Microsoft.FSharp.Collections.SetModule.Singleton<Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>>(r);
                    } else if (phi.IsEX)
                    {
                        // EX p becomes a fresh existential block holding Next(p). When that block
                        // is expanded later, the Next case moves Next(p) into its first set.
                        var c= (Cyvenia.Core.Specifications.SpecExpr.EX) phi;
                        var p= c.item;
                        var s= qBlock.NewExistsBlock(new Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Specifications.SpecExpr>(Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Empty), new Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Specifications.SpecExpr>(Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Cons(Cyvenia.Core.Specifications.SpecExpr.NewNext(p), Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Empty)));
                        // The remainder of the current block is rebuilt unchanged next to the new
                        // block, as in the path cases above.
                        var t=qBlock.NewExistsBlock(bA, bB);
                        var t2=gB.Add(t).Add(s);
                        var r=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(gA, t2);
                        return Microsoft.FSharp.Collections.SetModule.Singleton<Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>>(r);
                    } else if (phi.IsAX)
                    {
                        // AX p does the same with a universal block holding Next(p); the rest of
                        // the current block stays existential.
                        var c= (Cyvenia.Core.Specifications.SpecExpr.AX) phi;
                        var p= c.item;
                        var s= qBlock.NewForallBlock(new Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Specifications.SpecExpr>(Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Empty), new Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Specifications.SpecExpr>(Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Cons(Cyvenia.Core.Specifications.SpecExpr.NewNext(p), Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Empty)));
                        var t=qBlock.NewExistsBlock(bA, bB);
                        var t2=gB.Add(t).Add(s);
                        var r=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(gA, t2);
                        return Microsoft.FSharp.Collections.SetModule.Singleton<Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>>(r);
                    }
                }
                else
                {
                    // Universal quantification
                    if (phi.IsAtom) {
                        // In a universal block the literal and the rest of the block are
                        // alternatives. r1 keeps the literal and leaves gB as it was, so the block
                        // is settled by the literal alone. r2 drops the literal and keeps
                        // Forall(bA,bB). The cases read a universal block's formula set as a
                        // disjunction.
                        var a= ((Cyvenia.Core.Specifications.SpecExpr.Atom)phi).item;
                        var f=qBlock.NewLiteral(a);
                        // The remaining block as it is without phi; it is used only by the second
                        // alternative.
                        var s=qBlock.NewForallBlock(bA,bB);
                        var t1=gA.Add(f);
                        var r1=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(t1, gB);
                        var t2=gB.Add(s);
                        var r2=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(gA, t2);
                        // The result has two pairs, unless the two happen to be equal.
                        return Microsoft.FSharp.Collections.SetModule.OfArray(new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>[] {r1,r2});
                    } else if (phi.IsSpecConj)
                    {
                        // A conjunction splits a universal block into two blocks, each with one
                        // conjunct added. Both blocks go into one alternative, so each must hold;
                        // this mirrors the existential disjunction case.
                        var c= (Cyvenia.Core.Specifications.SpecExpr.SpecConj) phi;
                        var e= c.item.Item2; var g= c.item.Item1;
                        // g is Item1 and e is Item2. Example: with bB = {r} and phi = a ∧ b, gB
                        // gains Forall(bA,{r,a}) and Forall(bA,{r,b}).
                        var s=qBlock.NewForallBlock(bA, bB.Add(g));
                        var t=qBlock.NewForallBlock(bA, bB.Add(e));
                        var t2=gB.Add(t).Add(s);
                        var r=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(gA, t2);
                        return Microsoft.FSharp.Collections.SetModule.Singleton<Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>>(r);
                    } else if (phi.IsSpecDisj)
                    {
                        // Both disjuncts stay in one universal block, because under the
                        // disjunctive reading of that block adding them keeps its meaning.
                        var d= (Cyvenia.Core.Specifications.SpecExpr.SpecDisj) phi;
                        var g= d.item.Item2; var h= d.item.Item1;
                        // Item1 is h and Item2 is g; both are added to bB.
                        var s=qBlock.NewForallBlock(bA, bB.Add(g).Add(h));
                        var t2=gB.Add(s);
                        var r=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(gA, t2);
                        return Microsoft.FSharp.Collections.SetModule.Singleton<Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>>(r);
                    } else if (phi.IsExistsPath)
                    {
                        // Inside a universal block a path formula is one alternative and the rest
                        // of the block is the other. r1 adds only the new existential block for p,
                        // and r2 adds only Forall(bA,bB).
                        var c= (Cyvenia.Core.Specifications.SpecExpr.ExistsPath) phi;
                        var p= c.item;
                        var s= qBlock.NewExistsBlock(new Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Specifications.SpecExpr>(Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Empty), new Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Specifications.SpecExpr>(Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Cons(p, Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Empty)));
                        // t is used only by the second alternative; gA is the same in both pairs.
                        var t=qBlock.NewForallBlock(bA, bB);
                        var t1=gB.Add(s);
                        var r1=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(gA, t1);
                        var t2=gB.Add(t);
                        var r2=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(gA, t2);
                        return Microsoft.FSharp.Collections.SetModule.OfArray(new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>[] {r1,r2});
                    } else if (phi.IsForallPath)
                    {
                        // Same two-way split as ExistsPath, but p opens a universal block.
                        var c= (Cyvenia.Core.Specifications.SpecExpr.ForallPath) phi;
                        var p= c.item;
                        var s= qBlock.NewForallBlock(new Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Specifications.SpecExpr>(Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Empty), new Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Specifications.SpecExpr>(Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Cons(p, Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Empty)));
                        var t=qBlock.NewForallBlock(bA, bB);
                        var t1=gB.Add(s);
                        var r1=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(gA, t1);
                        var t2=gB.Add(t);
                        var r2=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(gA, t2);
                        return Microsoft.FSharp.Collections.SetModule.OfArray(new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>[] {r1,r2});
                    } else if (phi.IsEX)
                    {
                        // EX p in a universal block: the first alternative is a fresh existential
                        // block holding Next(p), and the second is the rest of the current block.
                        var c= (Cyvenia.Core.Specifications.SpecExpr.EX) phi;
                        var p= c.item;
                        var s= qBlock.NewExistsBlock(new Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Specifications.SpecExpr>(Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Empty), new Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Specifications.SpecExpr>(Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Cons(Cyvenia.Core.Specifications.SpecExpr.NewNext(p), Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Empty)));
                        var t=qBlock.NewForallBlock(bA, bB);
                        var t1=gB.Add(s);
                        var r1=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(gA, t1);
                        var t2=gB.Add(t);
                        var r2=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(gA, t2);
                        return Microsoft.FSharp.Collections.SetModule.OfArray(new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>[] {r1,r2});
                    } else if (phi.IsAX)
                    {
                        // AX p in a universal block: the first alternative is a fresh universal
                        // block holding Next(p), and the second is the rest of the current block.
                        var c= (Cyvenia.Core.Specifications.SpecExpr.AX) phi;
                        var p= c.item;
                        var s= qBlock.NewForallBlock(new Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Specifications.SpecExpr>(Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Empty), new Microsoft.FSharp.Collections.FSharpSet<Cyvenia.Core.Specifications.SpecExpr>(Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Cons(Cyvenia.Core.Specifications.SpecExpr.NewNext(p), Microsoft.FSharp.Collections.FSharpList<Cyvenia.Core.Specifications.SpecExpr>.Empty)));
                        var t=qBlock.NewForallBlock(bA, bB);
                        var t1=gB.Add(s);
                        var r1=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(gA, t1);
                        var t2=gB.Add(t);
                        var r2=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(gA, t2);
                        return Microsoft.FSharp.Collections.SetModule.OfArray(new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>[] {r1,r2});
                    }
                }
                // Next is handled the same way for both quantifiers, because neither chain above
                // matches it.
                if (phi.IsNext)
                {
                    // The whole Next formula, wrapper included, goes into bA, not just its body.
                    // The unfolded copies that Always, Eventual and the until/before/when cases
                    // build end up here.
                    var bAn=bA.Add(phi);
                    var bBn=bB;
                    // The rebuilt block keeps the quantifier of the block being expanded.
                    var blockn=isExists ? qBlock.NewExistsBlock(bAn, bBn):qBlock.NewForallBlock(bAn, bBn);
                    // There is one alternative: gA is unchanged, and gB holds the block with the
                    // Next formula moved over.
                    var theSet=gB.Add(blockn);
                    var r=new Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>(gA, theSet);
                    return Microsoft.FSharp.Collections.SetModule.Singleton<Tuple<Microsoft.FSharp.Collections.FSharpSet<qBlock>, Microsoft.FSharp.Collections.FSharpSet<qBlock>>>(r);
                }
                // G f unfolds to f ∧ X(G f), and the conjunction case on the next pass splits it.
                if (phi.IsAlways)
                {
                    var c= (Cyvenia.Core.Specifications.SpecExpr.Always) phi;
                    Cyvenia.Core.Specifications.SpecExpr f= c.item;
                    // phi inside NewNext is still the original Always node, because the arguments
                    // are evaluated before the assignment. Example: in an existential block with
                    // bB = {}, G a becomes a ∧ X(G a), and the next pass returns Exists(bA,{a, X(G
                    // a)}).
                    phi= Cyvenia.Core.Specifications.SpecExpr.NewSpecConj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(f, Cyvenia.Core.Specifications.SpecExpr.NewNext(phi)));
                    continue;
                };
                // F f unfolds to f ∨ X(F f). In an existential block the disjunction case makes
                // two alternatives; in a universal block both disjuncts stay in one block.
                if (phi.IsEventual)
                {
                    var c= (Cyvenia.Core.Specifications.SpecExpr.Eventual) phi;
                    Cyvenia.Core.Specifications.SpecExpr f= c.item;
                    phi= Cyvenia.Core.Specifications.SpecExpr.NewSpecDisj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(f, Cyvenia.Core.Specifications.SpecExpr.NewNext(phi)));
                    continue;
                }; 
                if (phi.IsStrongUntil)
                {
                    var c= (Cyvenia.Core.Specifications.SpecExpr.StrongUntil) phi;
                    // Item2 is named p and Item1 q. For a pair (a,b), phi becomes b ∨ (a ∧
                    // X(phi)), so the right operand is the one that ends the wait.
                    Cyvenia.Core.Specifications.SpecExpr p= c.item.Item2; Cyvenia.Core.Specifications.SpecExpr q= c.item.Item1;
                    phi= Cyvenia.Core.Specifications.SpecExpr.NewSpecDisj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(p, Cyvenia.Core.Specifications.SpecExpr.NewSpecConj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(q, Cyvenia.Core.Specifications.SpecExpr.NewNext(phi)))));
                    continue;
                };
                if (phi.IsStrongBefore)
                {
                    var c= (Cyvenia.Core.Specifications.SpecExpr.StrongBefore) phi;
                    Cyvenia.Core.Specifications.SpecExpr p= c.item.Item2; Cyvenia.Core.Specifications.SpecExpr q= c.item.Item1;
                    // For a pair (a,b), phi becomes ¬b ∧ (a ∨ X(phi)). The right operand is
                    // negated on this step.
                    phi= Cyvenia.Core.Specifications.SpecExpr.NewSpecConj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(p), Cyvenia.Core.Specifications.SpecExpr.NewSpecDisj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(q, Cyvenia.Core.Specifications.SpecExpr.NewNext(phi)))));
                    continue;
                };
                if (phi.IsStrongWhen)
                {
                    var c= (Cyvenia.Core.Specifications.SpecExpr.StrongWhen) phi;
                    Cyvenia.Core.Specifications.SpecExpr p= c.item.Item2; Cyvenia.Core.Specifications.SpecExpr q= c.item.Item1;
                    // For a pair (a,b), phi becomes (b ∧ a) ∨ (¬b ∧ X(phi)).
                    phi= Cyvenia.Core.Specifications.SpecExpr.NewSpecDisj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(Cyvenia.Core.Specifications.SpecExpr.NewSpecConj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(p, q)), Cyvenia.Core.Specifications.SpecExpr.NewSpecConj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(p), Cyvenia.Core.Specifications.SpecExpr.NewNext(phi)))));
                    continue;
                };
                if (phi.IsWeakUntil)
                {
                    var c= (Cyvenia.Core.Specifications.SpecExpr.WeakUntil) phi;
                    Cyvenia.Core.Specifications.SpecExpr p= c.item.Item2; Cyvenia.Core.Specifications.SpecExpr q= c.item.Item1;
                    // Uses the same unfolding as StrongUntil, so this step alone does not tell the
                    // weak and strong forms apart.
                    phi= Cyvenia.Core.Specifications.SpecExpr.NewSpecDisj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(p, Cyvenia.Core.Specifications.SpecExpr.NewSpecConj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(q, Cyvenia.Core.Specifications.SpecExpr.NewNext(phi)))));
                    continue;
                };
                if (phi.IsWeakBefore)
                {
                    var c= (Cyvenia.Core.Specifications.SpecExpr.WeakBefore) phi;
                    Cyvenia.Core.Specifications.SpecExpr p= c.item.Item2; Cyvenia.Core.Specifications.SpecExpr q= c.item.Item1;
                    // Same unfolding as StrongBefore: ¬b ∧ (a ∨ X(phi)) for a pair (a,b).
                    phi= Cyvenia.Core.Specifications.SpecExpr.NewSpecConj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(p), Cyvenia.Core.Specifications.SpecExpr.NewSpecDisj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(q, Cyvenia.Core.Specifications.SpecExpr.NewNext(phi)))));
                    continue;
                };
                if (phi.IsWeakWhen)
                {
                    var c= (Cyvenia.Core.Specifications.SpecExpr.WeakWhen) phi;
                    Cyvenia.Core.Specifications.SpecExpr p= c.item.Item2; Cyvenia.Core.Specifications.SpecExpr q= c.item.Item1;
                    // Same unfolding as StrongWhen: (b ∧ a) ∨ (¬b ∧ X(phi)) for a pair (a,b).
                    phi= Cyvenia.Core.Specifications.SpecExpr.NewSpecDisj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(Cyvenia.Core.Specifications.SpecExpr.NewSpecConj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(p, q)), Cyvenia.Core.Specifications.SpecExpr.NewSpecConj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(p), Cyvenia.Core.Specifications.SpecExpr.NewNext(phi)))));
                    continue;
                };
                if (phi.IsSpecImpl)
                {
                    var c= (Cyvenia.Core.Specifications.SpecExpr.SpecImpl) phi;
                    Cyvenia.Core.Specifications.SpecExpr p= c.item.Item2; Cyvenia.Core.Specifications.SpecExpr q= c.item.Item1;
                    // For a pair (a,b), phi becomes ¬a ∨ b, so Item1 is the premise. The new
                    // negation is pushed inward on a later pass.
                    phi= Cyvenia.Core.Specifications.SpecExpr.NewSpecDisj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(q), p));
                    continue;
                };
                // A negation is pushed one level inward per pass, and the next pass deals with the
                // new top operator. A negated operand that is not listed here, such as EX or AX,
                // reaches the throw.
                if (phi.IsSpecNeg)
                {
                    var c= (Cyvenia.Core.Specifications.SpecExpr.SpecNeg) phi;
                    if (c.item.IsAtom) {
                        var p= ((Cyvenia.Core.Specifications.SpecExpr.Atom)c.item).item;
                        // The negation moves into the boolean expression, so the next pass sees a
                        // plain Atom and no SpecNeg is left around it.
                        phi= Cyvenia.Core.Specifications.SpecExpr.NewAtom(Cyvenia.Core.Expressions.BoolExpr.NewBoolNeg(p));
                        continue;
                    } else if (c.item.IsSpecNeg)
                    {
                        var d= ((Cyvenia.Core.Specifications.SpecExpr.SpecNeg)c.item).item;
                        // Double negation is removed, and the inner formula is decomposed on the
                        // next pass.
                        phi= d;
                        continue;
                    } else if (c.item.IsSpecConj)
                    {
                        var d= (Cyvenia.Core.Specifications.SpecExpr.SpecConj) c.item;
                        var p= d.item.Item2; var q= d.item.Item1;
                        // De Morgan: ¬(a ∧ b) becomes ¬a ∨ ¬b, with the operand order kept.
                        phi= Cyvenia.Core.Specifications.SpecExpr.NewSpecDisj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(q), Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(p)));
                        continue;
                    } else if (c.item.IsSpecDisj)
                    {
                        var d= (Cyvenia.Core.Specifications.SpecExpr.SpecDisj) c.item;
                        var p= d.item.Item2; var q= d.item.Item1;
                        // De Morgan: ¬(a ∨ b) becomes ¬a ∧ ¬b.
                        phi= Cyvenia.Core.Specifications.SpecExpr.NewSpecConj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(q), Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(p)));
                        continue;
                    } else if (c.item.IsSpecImpl)
                    {
                        var d= (Cyvenia.Core.Specifications.SpecExpr.SpecImpl) c.item;
                        var p= d.item.Item2; var q= d.item.Item1;
                        // ¬(a → b) becomes a ∧ ¬b; only the conclusion is negated.
                        phi= Cyvenia.Core.Specifications.SpecExpr.NewSpecConj(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(q, Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(p)));
                        continue;
                    } else if (c.item.IsForallPath)
                    {
                        var p= ((Cyvenia.Core.Specifications.SpecExpr.ForallPath)c.item).item;
                        // The path quantifier flips and the negation moves under it.
                        phi= Cyvenia.Core.Specifications.SpecExpr.NewExistsPath(Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(p));
                        continue;
                    } else if (c.item.IsExistsPath)
                    {
                        var p= ((Cyvenia.Core.Specifications.SpecExpr.ExistsPath)c.item).item;
                        // ExistsPath flips to ForallPath in the same way.
                        phi= Cyvenia.Core.Specifications.SpecExpr.NewForallPath(Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(p));
                        continue;
                    } else if (c.item.IsNext)
                    {
                        var p= ((Cyvenia.Core.Specifications.SpecExpr.Next)c.item).item;
                        // The negation moves under Next, so the Next case then stores X(¬p) in bA.
                        phi= Cyvenia.Core.Specifications.SpecExpr.NewNext(Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(p));
                        continue;
                    } else if (c.item.IsAlways)
                    {
                        var p= ((Cyvenia.Core.Specifications.SpecExpr.Always)c.item).item;
                        // ¬G p becomes F ¬p, which the Eventual case then unfolds.
                        phi= Cyvenia.Core.Specifications.SpecExpr.NewEventual(Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(p));
                        continue;
                    } else if (c.item.IsEventual)
                    {
                        var p= ((Cyvenia.Core.Specifications.SpecExpr.Eventual)c.item).item;
                        // ¬F p becomes G ¬p.
                        phi= Cyvenia.Core.Specifications.SpecExpr.NewAlways(Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(p));
                        continue;
                    } else if (c.item.IsStrongUntil)
                    {
                        var d= (Cyvenia.Core.Specifications.SpecExpr.StrongUntil) c.item;
                        var p= d.item.Item2; var q= d.item.Item1;
                        // Each strong form maps to the matching weak form of the other operator,
                        // with the left operand negated and the right one kept. Example:
                        // ¬StrongUntil(a,b) becomes WeakBefore(¬a,b), which unfolds to ¬b ∧ (¬a ∨
                        // X(...)).
                        phi= Cyvenia.Core.Specifications.SpecExpr.NewWeakBefore(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(q), p));
                        continue;
                    } else if (c.item.IsStrongBefore)
                    {
                        var d= (Cyvenia.Core.Specifications.SpecExpr.StrongBefore) c.item;
                        var p= d.item.Item2; var q= d.item.Item1;
                        // ¬StrongBefore(a,b) becomes WeakUntil(¬a,b), which unfolds to b ∨ (¬a ∧
                        // X(...)).
                        phi= Cyvenia.Core.Specifications.SpecExpr.NewWeakUntil(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(q), p));
                        continue;
                    } else if (c.item.IsStrongWhen)
                    {
                        var d= (Cyvenia.Core.Specifications.SpecExpr.StrongWhen) c.item;
                        var p= d.item.Item2; var q= d.item.Item1;
                        // ¬StrongWhen(a,b) becomes WeakWhen(¬a,b).
                        phi= Cyvenia.Core.Specifications.SpecExpr.NewWeakWhen(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(q), p));
                        continue;
                    } else if (c.item.IsWeakUntil)
                    {
                        var d= (Cyvenia.Core.Specifications.SpecExpr.WeakUntil) c.item;
                        var p= d.item.Item2; var q= d.item.Item1;
                        // The weak forms map back to the strong ones: ¬WeakUntil(a,b) becomes
                        // StrongBefore(¬a,b).
                        phi= Cyvenia.Core.Specifications.SpecExpr.NewStrongBefore(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(q), p));
                        continue;
                    } else if (c.item.IsWeakBefore)
                    {
                        var d= (Cyvenia.Core.Specifications.SpecExpr.WeakBefore) c.item;
                        var p= d.item.Item2; var q= d.item.Item1;
                        // ¬WeakBefore(a,b) becomes StrongUntil(¬a,b).
                        phi= Cyvenia.Core.Specifications.SpecExpr.NewStrongUntil(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(q), p));
                        continue;
                    } else if (c.item.IsWeakWhen)
                    {
                        var d= (Cyvenia.Core.Specifications.SpecExpr.WeakWhen) c.item;
                        var p= d.item.Item2; var q= d.item.Item1;
                        // ¬WeakWhen(a,b) becomes StrongWhen(¬a,b).
                        phi= Cyvenia.Core.Specifications.SpecExpr.NewStrongWhen(new Tuple<Cyvenia.Core.Specifications.SpecExpr, Cyvenia.Core.Specifications.SpecExpr>(Cyvenia.Core.Specifications.SpecExpr.NewSpecNeg(q), p));
                        continue;
                    };
                };
                // This is reached only when no return or rewrite matched phi in this pass.
                break;
            }
            // phi may already have been rewritten by earlier passes, so the message shows the
            // rewritten formula, not the one the caller passed in.
            throw new Cyvenia.Core.Global.TeachingToolFailure(String.Format("DecomposeFormula failed for {0}",phi));
        }
}
}
