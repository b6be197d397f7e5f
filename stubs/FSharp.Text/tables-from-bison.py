#!/usr/bin/env python3
"""Parse tables for the FSharp.Text stand-in (which stands in for FsLexYacc's runtime), from Debian bison's
XML report of a grammar:

    bison -Wall --xml=g.xml -o g.tab.c Grammar.y          # bison 3.8; g.tab.c is not used
    python3 tables-from-bison.py g.xml [--class NS.Holder] [--rename a=b,...] [--listing prods.txt] > Tables.cs

Writes C# initializers of the nine ushort[] arrays of FSharp.Text.Parsing.Tables<T> in the layout that
Tables<T>.Interpret reads (see the comment on Tables<T> in Parsing.cs):
  actionTableElements/RowOffsets, gotos/sparseGotoTableRowOffsets, immediateActions, reductionSymbolCounts,
  productionToNonTerminalTable, stateToProdIdxsTableElements/RowOffsets.

Conventions (the grammar file has to follow them):
- Terminal tags: the tokens in bison's symbol order, i.e. the order of the first %token list (declare every
  token there, in the order of the parser's tagOfToken, before any %left/%right/%nonassoc). With n tokens:
  error = n, n+1 unused, end_of_input = n+2, numTerminals = n+3.
- Several start symbols: bison 3.8's `%start A B C`. Bison adds a rule `$accept: YY_PARSE_A A $end` per
  start symbol (rules 0..k-1) and a state 0 that shifts the YY_PARSE_ token. Here rule i < k becomes the
  start production i with the one symbol A on its right-hand side, state 0 is dropped, the state after
  YY_PARSE_ of start i becomes state 2*i and the state after its start symbol becomes 2*i+1. In that state
  every lookahead that cannot continue the start symbol accepts (the action row's default is accept; when
  it has no other entry the accept is immediate, without reading a token), as fsyacc's parsers do. The
  states after $end are dropped. With one start symbol, rule 0 is `$accept: A $end` and state 0 stays 0.
- Productions are bison's rule numbers: 0..k-1 the start productions, then the grammar's rules in file
  order, matching the parser's reductions array. Nonterminals: 0..k-1 the start productions' ones, then
  bison's nonterminals in order.
- Conflicts are as bison resolved them (precedence, else shift over reduce, else the earlier rule).
  Mid-rule actions (hidden $@N rules) and the error token are not supported.
"""
import argparse
import sys
import xml.etree.ElementTree as ET

SHIFT, REDUCE, ERROR, ACCEPT, NONE = 0x0000, 0x4000, 0x8000, 0xC000, 0xFFFF

FIELDS = ["gotos", "sparseGotoTableRowOffsets", "stateToProdIdxsTableElements", "stateToProdIdxsTableRowOffsets",
          "actionTableElements", "actionTableRowOffsets", "reductionSymbolCounts", "productionToNonTerminalTable",
          "immediateActions"]


def fail(msg):
    sys.exit("tables-from-bison: " + msg)


def sparse_rows(rows):
    """rows: list of (default, {key: value}) -> (elements, offsets); offsets count pairs."""
    elements, offsets = [], []
    for default, entries in rows:
        offsets.append(len(elements) // 2)
        elements += [len(entries), default]
        for key in sorted(entries):
            elements += [key, entries[key]]
    if len(elements) // 2 > 0xFFFF:
        fail("sparse table too large for ushort offsets")
    return elements, offsets


def main():
    ap = argparse.ArgumentParser(description=__doc__.split("\n")[0])
    ap.add_argument("xml")
    ap.add_argument("--class", dest="cls", help="wrap the fields as `static partial class` NS.Name in a whole file")
    ap.add_argument("--rename", default="", help="field renames, e.g. gotos=sqp,actionTableElements=sqt")
    ap.add_argument("--listing", help="write productions (with $k positions) and token tags to this file")
    args = ap.parse_args()

    root = ET.parse(args.xml).getroot()
    grammar, automaton = root.find("grammar"), root.find("automaton")

    rules = []  # (lhs, [rhs symbols])
    for r in grammar.find("rules"):
        number = int(r.get("number"))
        if number != len(rules):
            fail("rules out of order")
        if r.get("usefulness") != "useful":
            fail(f"rule {number} ({r.find('lhs').text}) is {r.get('usefulness')}: bison moves such rules out of file order")
        rhs = [s.text for s in r.find("rhs") if s.tag == "symbol"]
        rules.append((r.find("lhs").text, rhs))

    terminals = sorted(grammar.find("terminals"), key=lambda t: int(t.get("symbol-number")))
    start_tokens = [t.get("name") for t in terminals if t.get("name").startswith("YY_PARSE_")]
    tokens = [t.get("name") for t in terminals
              if t.get("name") not in ("$end", "error", "YYUNDEF", "$undefined") and t.get("name") not in start_tokens]
    n = len(tokens)
    tag = {name: i for i, name in enumerate(tokens)}
    tag["error"], tag["$end"] = n, n + 2
    tag_of_error, end_of_input, num_terminals = n, n + 2, n + 3

    starts = [i for i, (lhs, _) in enumerate(rules) if lhs == "$accept"]
    k = len(starts)
    if starts != list(range(k)):
        fail("the $accept rules are not the first rules")
    multi = rules[0][1][0] in start_tokens
    start_symbols = [rhs[1] if multi else rhs[0] for _, rhs in rules[:k]]
    for _, rhs in rules:
        if any(s.startswith("$@") for s in rhs) or any(s == "error" for s in rhs):
            fail("mid-rule actions and the error token are not supported")

    nonterminals = [nt.get("name") for nt in sorted(grammar.find("nonterminals"), key=lambda t: int(t.get("symbol-number")))
                    if nt.get("name") != "$accept"]
    nt_index = {name: k + i for i, name in enumerate(nonterminals)}
    prod_to_nt = [i for i in range(k)] + [nt_index[lhs] for lhs, _ in rules[k:]]
    symbol_counts = [1] * k + [len(rhs) for _, rhs in rules[k:]]

    # Read the automaton.
    states = {}
    for st in automaton:
        num = int(st.get("number"))
        acts = st.find("actions")
        shifts = {t.get("symbol"): int(t.get("state")) for t in acts.find("transitions") if t.get("type") == "shift"}
        gotos = {t.get("symbol"): int(t.get("state")) for t in acts.find("transitions") if t.get("type") == "goto"}
        errors = [e.get("symbol") for e in acts.find("errors")]
        reductions = [(r.get("symbol"), r.get("rule")) for r in acts.find("reductions") if r.get("enabled") == "true"]
        prods = sorted({int(i.get("rule-number")) for i in st.find("itemset")})
        states[num] = dict(shifts=shifts, gotos=gotos, errors=errors, reductions=reductions, prods=prods)

    # Renumber: start i -> 2i, after its start symbol -> 2i+1, the rest in bison order; drop the YY_PARSE_
    # dispatch state (several starts) and the states after $end.
    first = [states[0]["shifts"][rhs[0]] for _, rhs in rules[:k]] if multi else [0]
    if len(first) != k:
        fail("start tokens and $accept rules do not match")
    after = [states[s]["gotos"][sym] for s, sym in zip(first, start_symbols)]
    dropped = {s for a in after for sym, s in states[a]["shifts"].items() if sym == "$end"}
    if multi:
        dropped.add(0)
    renum = {}
    for i in range(k):
        renum[first[i]], renum[after[i]] = 2 * i, 2 * i + 1
    for s in sorted(states):
        if s not in renum and s not in dropped:
            renum[s] = len(renum)
    count = len(renum)
    if count > 0x3FFF or len(rules) > 0x3FFF:
        fail("too many states or productions for the action encoding")
    old_of = {v: s for s, v in renum.items()}

    action_rows, immediate, prod_rows = [], [], []
    for new in range(count):
        st = states[old_of[new]]
        entries, default = {}, ERROR
        for sym, target in st["shifts"].items():
            if sym == "$end" and target in dropped:
                continue
            entries[tag[sym]] = SHIFT | renum[target]
        for sym in st["errors"]:
            entries[tag[sym]] = ERROR
        for sym, rule in st["reductions"]:
            if rule == "accept":
                fail(f"unexpected accept in state {old_of[new]}")
            act = REDUCE | int(rule)
            if sym == "$default":
                default = act
            else:
                entries[tag[sym]] = act
        if new % 2 == 1 and new < 2 * k:
            if default != ERROR:
                fail(f"state {old_of[new]} after start symbol {start_symbols[new // 2]} also reduces")
            default = ACCEPT | (new // 2)
        entries = {key: v for key, v in entries.items() if v != default}
        action_rows.append((default, entries))
        immediate.append(default if not entries and default != ERROR else NONE)
        prod_rows.append(st["prods"])

    goto_rows = []
    for nt in range(k + len(nonterminals)):
        if nt < k:
            goto_rows.append((NONE, {}))
            continue
        name = nonterminals[nt - k]
        entries = {renum[s]: renum[st["gotos"][name]] for s, st in states.items()
                   if name in st["gotos"] and s not in dropped}
        targets = list(entries.values())
        default = max(set(targets), key=targets.count) if targets else NONE
        goto_rows.append((default, {key: v for key, v in entries.items() if v != default}))

    action_elements, action_offsets = sparse_rows(action_rows)
    goto_elements, goto_offsets = sparse_rows(goto_rows)
    prod_elements, prod_offsets = [], []
    for prods in prod_rows:
        prod_offsets.append(len(prod_elements))
        prod_elements += [len(prods)] + prods
    if len(prod_elements) > 0xFFFF:
        fail("stateToProdIdxs table too large")

    arrays = {
        "gotos": goto_elements, "sparseGotoTableRowOffsets": goto_offsets,
        "stateToProdIdxsTableElements": prod_elements, "stateToProdIdxsTableRowOffsets": prod_offsets,
        "actionTableElements": action_elements, "actionTableRowOffsets": action_offsets,
        "reductionSymbolCounts": symbol_counts, "productionToNonTerminalTable": prod_to_nt,
        "immediateActions": immediate,
    }
    rename = dict(p.split("=", 1) for p in args.rename.split(",") if p)
    for key in rename:
        if key not in FIELDS:
            fail(f"unknown field {key}")

    indent = "    " if args.cls else ""
    out = []
    if args.cls:
        ns, _, name = args.cls.rpartition(".")
        out += [f"// Parse tables written by stubs/FSharp.Text/tables-from-bison.py from {root.findtext('filename')}",
                "// (bison --xml); do not edit by hand.", f"namespace {ns}", "{",
                f"  internal static partial class {name}", "  {"]
        indent = "    "
    out.append(f"{indent}// {count} states, {len(rules)} productions, {k} start symbols ({', '.join(start_symbols)}: start states "
               f"{', '.join(str(2 * i) for i in range(k))}); {n} tokens: error = {tag_of_error}, "
               f"end_of_input = {end_of_input}, numTerminals = {num_terminals}.")
    for field in FIELDS:
        values = arrays[field]
        lines = [", ".join(str(v) for v in values[i:i + 24]) for i in range(0, len(values), 24)]
        body = (",\n" + indent + "    ").join(lines)
        out.append(f"{indent}internal static readonly ushort[] {rename.get(field, field)} = new ushort[] {{")
        out.append(f"{indent}    {body}")
        out.append(f"{indent}}};")
    if args.cls:
        out += ["  }", "}"]
    sys.stdout.write("\n".join(out) + "\n")

    if args.listing:
        with open(args.listing, "w") as f:
            f.write(f"tokens ({n}): " + " ".join(f"{i}:{t}" for i, t in enumerate(tokens)) +
                    f"\nerror = {tag_of_error}, end_of_input = {end_of_input}, numTerminals = {num_terminals}\n")
            for p, (lhs, rhs) in enumerate(rules):
                if p < k:
                    f.write(f"{p}: _start{start_symbols[p]} -> $1:{start_symbols[p]}   (start state {2 * p})\n")
                else:
                    f.write(f"{p}: {lhs} -> " + (" ".join(f"${i + 1}:{s}" for i, s in enumerate(rhs)) or "(empty)") + "\n")

    print(f"tables-from-bison: {count} states, {len(rules)} productions, {k + len(nonterminals)} nonterminals, "
          f"{n} tokens (error {tag_of_error}, end_of_input {end_of_input}, numTerminals {num_terminals}); "
          f"start states: " + ", ".join(f"{s}={2 * i}" for i, s in enumerate(start_symbols)), file=sys.stderr)


if __name__ == "__main__":
    main()
